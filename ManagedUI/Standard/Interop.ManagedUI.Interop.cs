/*
 * Provides the observable base view model together with the native handle types it relies on.
 * ObservableModelBase raises PropertyChanged and ErrorsChanged through add and remove accessors
 * synchronized on the instance. It exposes the native model pointer held in an
 * InsertReferenceHandle and keeps a list of property destroyers that subclasses register. On
 * Dispose(true) it calls the command destroyer and each property destroyer with null, resets the
 * model handle, and then disposes the observer handle and the model handle. InsertReferenceHandle
 * and ObserverHandle each hold a block obtained from Module1.Block and freed by Module1.Free on
 * either release path.
 */
using ManagedUI.Interop;
using PelroLin.Interop;
using Standard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.IsolatedStorage;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Input;
namespace Standard
{
	/// <summary>
	/// Value type laid out as 64 bytes; Release passes its address to Module1.Release as a
	/// NativeStruct pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass, UnsafeValueType]
	public struct NativeBlock64
	{
		private long m_Storage;

		[SpecialName]
		public unsafe static void Release(NativeBlock64* block)
		{
			global::Module1.Release((NativeStruct*)block);
		}
	}
}
public sealed partial class InsertReferenceHandle : IDisposable
{
	private unsafe Standard.OpaqueBlock16_20* pPtr;

	/// <summary>
	/// Returns the same value as op_Assign's sibling op_MemberSelection: the first eight bytes of
	/// the holder, which means pPtr must be non-null.
	/// </summary>
	public unsafe global::IInsertReference* GetReference()
	{
		Standard.OpaqueBlock16_20* ptr = pPtr;
		global::IInsertReference* result = (global::IInsertReference*)(*(long*)ptr);
		GC.KeepAlive(this);
		return result;
	}

	[SpecialName]
	public unsafe global::IInsertReference* op_MemberSelection()
	{
		Standard.OpaqueBlock16_20* ptr = pPtr;
		global::IInsertReference* result = (global::IInsertReference*)(*(long*)ptr);
		GC.KeepAlive(this);
		return (global::IInsertReference*)result;
	}

	public unsafe void reset()
	{
		// Clears the target inside the holder; the holder block itself stays allocated until
		// Dispose.
		Module1.Reset(pPtr);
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

	/// <summary>
	/// Both release methods call Module1.Free on the same field, so either disposal path frees the
	/// block.
	/// </summary>
	public unsafe InsertReferenceHandle(void* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_20>(p);
	private unsafe void ReleaseManagedResources() => Module1.Free(ref pPtr);
	private unsafe void ReleaseUnmanagedResources() => Module1.Free(ref pPtr);
}
public sealed partial class ObserverHandle : IDisposable
{
	private unsafe Standard.NativeBlock16N28* pPtr;

	public unsafe void reset([In] ManagedUI.Interop.NativeObserverImpl* ptr)
	{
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

	/// <summary>
	/// Follows the same pattern as InsertReferenceHandle: the block comes from Module1.Block and is
	/// freed by Module1.Free on both release paths.
	/// </summary>
	public unsafe ObserverHandle(ManagedUI.Interop.NativeObserverImpl* p) => pPtr = Module1.Block<Standard.NativeBlock16N28>(p);
	private unsafe void ReleaseManagedResources() => Module1.Free(ref pPtr);
	private unsafe void ReleaseUnmanagedResources() => Module1.Free(ref pPtr);
}
namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class ObservableModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
	{
		/// <summary>
		/// Backing delegates for the two events; the add and remove accessors lock on the instance,
		/// and the raise methods call a local copy of the delegate.
		/// </summary>
		private PropertyChangedEventHandler m_PropertyChangedHandler;

		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;

		protected readonly global::InsertReferenceHandle m_spNativeModel;

		private readonly global::ObserverHandle m_spModelObserverImpl;

		private bool m_IsDisposed;

		private Action<ICommand> m_CommandDestroyer;

		/// <summary>
		/// Holds setters registered by subclasses; entries are only ever added here, and each one
		/// is called with null during release.
		/// </summary>
		private readonly List<Delegate> m_PropertyDestroyers;

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged([In] object sender, [In] PropertyChangedEventArgs e)
		{
			// The local copy means a handler removed on another thread cannot turn the field null
			// between the check and the call.
			PropertyChangedEventHandler handler = m_PropertyChangedHandler;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_ErrorsChanged([In] object sender, [In] DataErrorsChangedEventArgs e)
		{
			EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChangedHandler;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		public void RaiseErrorsChanged(string propertyName)
		{
			raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}

		public unsafe global::IInsertReference* RawNativeModel
		{
			get
			{
				// Delegates to InsertReferenceHandle.GetReference, so it shares that method's
				// requirement that the handle's block exists.
				global::InsertReferenceHandle ptr = m_spNativeModel;
				global::IInsertReference* result = ptr.GetReference();
				GC.KeepAlive(this);
				return result;
			}
		}

		private void ReleaseManagedResources()
		{
			// The command destroyer runs once with null and is then cleared, so a later release
			// does not call it again.
			if (m_CommandDestroyer != null)
			{
				m_CommandDestroyer(null);
				m_CommandDestroyer = null;
			}
			// DynamicInvoke passes a single null argument, which fits both action types; the
			// setters register only on non-null values, so the list is not modified while it is
			// being enumerated.
			using (List<Delegate>.Enumerator enumerator = m_PropertyDestroyers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current.DynamicInvoke(new object[]
					{
						null
					});
				}
			}
			// The native model is reset only after all destroyers have run, so dependent view
			// models are disposed while the reference is still set.
			m_spNativeModel.reset();
			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
		}

		protected void AddStringPropertyDestroyer([In] Action<EditableStringViewModel> setter)
		{
			// The cast stores the typed action as a plain Delegate so destroyers of different
			// property types can share one list.
			m_PropertyDestroyers.Add((Delegate)(object)setter);
			GC.KeepAlive(this);
		}

		protected void AddDefinitionsPropertyDestroyer([In] Action<InsertDefinitionCollection> setter)
		{
			m_PropertyDestroyers.Add((Delegate)(object)setter);
			GC.KeepAlive(this);
		}

		protected unsafe void SetDefinitionsCollection([In] Action<InsertDefinitionCollection> setter, [In] global::IInsertDefinitionReferenceCollection* collection)
		{
			// Wraps the native collection in a new InsertDefinitionCollection; for Definitions,
			// the setter then disposes any previous collection.
			setter(new InsertDefinitionCollection((global::NativeHandleI*)collection));
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([In] [MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The finally disposes the observer handle and then the model handle even though the
			// try returns; with disposing false, nothing is released here.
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
						m_spModelObserverImpl.Dispose();
					}
					finally
					{
						m_spNativeModel.Dispose();
					}
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
