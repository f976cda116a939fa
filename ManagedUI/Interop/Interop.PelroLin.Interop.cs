/*
 * Manages view models that sit on native objects, along with the small native holders those view
 * models keep. InsertDefinitionCollection is a read-only observable list of definition view models
 * that also owns a wrapping holder and a collection-observer holder. Its teardown clears both
 * holders, disposes every item, and then disposes the holders themselves.
 * InsertReferenceViewModel's private Name and Definitions setters register a destroyer with the
 * base class and dispose the value they replace, so the base teardown, which calls each destroyer
 * with null, disposes the current values. NativeOwnedPointer and CollectionObserverHandle2 each
 * keep a pointer to a 16-byte native block whose first eight bytes hold the wrapped pointer.
 */
using ManagedUI.Interop;
using PelroLin.Interop;
using Standard;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;

namespace ManagedUI.Interop
{
	[DefaultMember("Item")]
	public partial class InsertDefinitionCollection : ReadOnlyObservableCollection<InsertDefinitionReferenceViewModel>, IDisposable
	{
		/// <summary>
		/// Converts a native proxy pointer into a view model; the field holding one is cleared to
		/// null during release.
		/// </summary>
		public unsafe delegate InsertDefinitionReferenceViewModel ProxyWrapping([In] global::IObservableModelProxy* proxy);

		/// <summary>
		/// Checked on entry to ReleaseManagedResources and set only after every item has been
		/// disposed, so a repeated release returns at once.
		/// </summary>
		private bool m_IsDisposed;

		private ProxyWrapping m_ProxyWrapping;

		private readonly global::NativeOwnedPointer m_spWrapping;

		private readonly global::CollectionObserverHandle2 m_spCollectionObserver;

		private unsafe void ReleaseManagedResources()
		{
			if (m_IsDisposed)
			{
				return;
			}
			// Assigning null does not leave the holder empty: NativeOwnedPointer.op_Assign
			// releases the old holder and then allocates a fresh one around a null block.
			m_spWrapping.op_Assign(null);
			m_ProxyWrapping = null;
			// The observer pointer is read out of its holder and released before the holder's
			// target is set to null.
			global::Module1.Release(m_spCollectionObserver.op_MemberSelection());
			// A holder already exists here, so op_Assign only calls reset and the same 16-byte
			// block is kept with a null target.
			m_spCollectionObserver.op_Assign(null);
			// Every non-null item is disposed, but the collection's contents are not removed.
			using (IEnumerator<InsertDefinitionReferenceViewModel> enumerator = GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					InsertDefinitionReferenceViewModel item = enumerator.Current;
					if (item != null)
					{
						((IDisposable)item).Dispose();
					}
				}
			}
			if (!m_IsDisposed)
			{
				ReleaseUnmanagedResources();
				m_IsDisposed = true;
			}
		}

		private void ReleaseUnmanagedResources()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([In] [MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The finally still runs after the early return, so both holders are disposed after
			// the managed release, observer first; if that throws, the wrapping holder is still
			// disposed.
			if (disposing)
			{
				try
				{
					ReleaseManagedResources();
					return;
				}
				finally
				{
					try
					{
						m_spCollectionObserver.Dispose();
					}
					finally
					{
						m_spWrapping.Dispose();
					}
				}
			}
			// Reached only when disposing is false; ReleaseUnmanagedResources has an empty body.
			ReleaseUnmanagedResources();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			// KeepAlive keeps this object reachable until Dispose(true) and SuppressFinalize have
			// completed.
			GC.KeepAlive(this);
		}
	}
}
namespace PelroLin.Interop
{
	/// <summary>
	/// View model for an insert reference that adds a name, a definitions collection and an
	/// expansion flag to the observable base.
	/// </summary>
	public class InsertReferenceViewModel : ObservableModelBase
	{
		private bool m_IsDisposed;

		private EditableStringViewModel m_Name;

		private InsertDefinitionCollection m_Definitions;

		private bool m_IsExpanded;

		public EditableStringViewModel Name
		{
			get
			{
				return m_Name;
			}
			private set
			{
				// Every non-null assignment registers another destroyer; the destroyer later
				// assigns null, which disposes whatever value is held at that point.
				if (value != null)
				{
					AddStringPropertyDestroyer(new Action<EditableStringViewModel>(name => Name = name));
				}
				EditableStringViewModel current = m_Name;
				// Comparison is by reference. For example, replacing A with B stores B, raises
				// Name, then disposes A, while assigning A again raises nothing and disposes
				// nothing.
				if ((object)current != value)
				{
					EditableStringViewModel previous = current;
					m_Name = value;
					RaisePropertyChanged("Name");
					if (previous != null)
					{
						((IDisposable)previous).Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public InsertDefinitionCollection Definitions
		{
			get
			{
				return m_Definitions;
			}
			private set
			{
				if (value != null)
				{
					// Same pattern as Name: a non-null value registers a destroyer, and the
					// previous collection is disposed only after PropertyChanged has been raised.
					AddDefinitionsPropertyDestroyer(new Action<InsertDefinitionCollection>(definitions => Definitions = definitions));
				}
				InsertDefinitionCollection current = m_Definitions;
				if ((object)current != value)
				{
					InsertDefinitionCollection previous = current;
					m_Definitions = value;
					RaisePropertyChanged("Definitions");
					if (previous != null)
					{
						((IDisposable)previous).Dispose();
					}
				}
				GC.KeepAlive(this);
			}
		}

		public bool IsExpanded
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_IsExpanded;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				// PropertyChanged is raised only when the value actually changes.
				if (m_IsExpanded != value)
				{
					m_IsExpanded = value;
					RaisePropertyChanged("IsExpanded");
				}
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([In] [MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// A repeated Dispose(true) returns early, but the finally still calls base.Dispose on
			// every call.
			try
			{
				if (disposing)
				{
					if (m_IsDisposed)
					{
						return;
					}
					m_IsDisposed = true;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
public sealed partial class NativeOwnedPointer : IDisposable
{
	/// <summary>
	/// Points to a 16-byte native holder; GetPointer reads its first eight bytes as the owned
	/// NativeBlock64 pointer.
	/// </summary>
	private unsafe Standard.NativeBlock16N50* pPtr;

	public unsafe NativeOwnedPointer(Standard.NativeBlock64* t)
	{
		// A 16-byte native holder is allocated, and Construct fills it to own the given block.
		Standard.NativeBlock16N50* ptr = (Standard.NativeBlock16N50*)Module1.AllocateMemory(16uL);
		// If Construct throws, flag stays false and the finally frees the raw 16 bytes; a null
		// allocation leaves pPtr null and frees nothing.
		bool flag = false;
		try
		{
			if (ptr != null)
			{
				pPtr = Module1.Construct(ptr, t);
				flag = true;
			}
			else
			{
				pPtr = null;
				flag = true;
			}
			GC.KeepAlive(this);
		}
		finally
		{
			if (!flag)
			{
				Module1.delete(ptr, 16uL);
			}
		}
	}

	public unsafe Standard.NativeBlock64* GetPointer()
	{
		// Requires pPtr to be non-null, because the holder is dereferenced without a check.
		Standard.NativeBlock64* result = (Standard.NativeBlock64*)(*(long*)pPtr);
		GC.KeepAlive(this);
		return result;
	}

	[SpecialName]
	public unsafe NativeOwnedPointer op_Assign([In] Standard.NativeBlock64* ptr)
	{
		// Each assignment releases the earlier holder, then allocates a new one for pPtr.
		if (pPtr != null)
		{
			// The old holder is released only when one exists, so even a null assignment ends with
			// a newly allocated holder.
			ReleaseManagedResources();
		}
		Standard.NativeBlock16N50* ptr2 = (Standard.NativeBlock16N50*)Module1.AllocateMemory(16uL);
		bool flag = false;
		try
		{
			if (ptr2 != null)
			{
				pPtr = Module1.Construct(ptr2, ptr);
				flag = true;
			}
			else
			{
				pPtr = null;
				flag = true;
			}
			GC.KeepAlive(this);
			return this;
		}
		finally
		{
			if (!flag)
			{
				Module1.delete(ptr2, 16uL);
			}
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([In] [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// The disposing path and the finalizer path are routed to separate release methods.
		if (disposing)
		{
			ReleaseManagedResources();
			return;
		}
		ReleaseUnmanagedResources();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
public sealed partial class CollectionObserverHandle2 : IDisposable
{
	/// <summary>
	/// Uses the same 16-byte holder layout as NativeOwnedPointer; op_MemberSelection reads the
	/// first eight bytes as the observer pointer.
	/// </summary>
	private unsafe Standard.NativeBlock16N12* pPtr;

	[SpecialName]
	public unsafe CollectionObserverHandle2 op_Assign([In] ManagedUI.Interop.NativeCollectionObserverImpl* ptr)
	{
		// An existing holder is reused through reset; otherwise this follows the same allocate,
		// initialise and free-on-throw pattern as NativeOwnedPointer.op_Assign.
		if (pPtr != null)
		{
			reset(ptr);
			return this;
		}
		Standard.NativeBlock16N12* ptr2 = (Standard.NativeBlock16N12*)Module1.AllocateMemory(16uL);
		bool flag = false;
		try
		{
			if (ptr2 != null)
			{
				pPtr = Module1.Construct(ptr2, ptr);
				flag = true;
			}
			else
			{
				pPtr = null;
				flag = true;
			}
			GC.KeepAlive(this);
			return this;
		}
		finally
		{
			if (!flag)
			{
				Module1.delete(ptr2, 16uL);
			}
		}
	}

	[SpecialName]
	public unsafe ManagedUI.Interop.NativeCollectionObserverImpl* op_MemberSelection()
	{
		Standard.NativeBlock16N12* ptr = pPtr;
		// Requires pPtr to be non-null, because the holder is read without a check.
		ManagedUI.Interop.NativeCollectionObserverImpl* result = (ManagedUI.Interop.NativeCollectionObserverImpl*)(*(long*)ptr);
		GC.KeepAlive(this);
		return (ManagedUI.Interop.NativeCollectionObserverImpl*)result;
	}

	public unsafe void reset([In] ManagedUI.Interop.NativeCollectionObserverImpl* ptr)
	{
		// Replaces the target inside the existing holder instead of allocating a new holder.
		Module1.Replace(pPtr, ptr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([In] [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseManagedResources();
			return;
		}
		ReleaseUnmanagedResources();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

}
