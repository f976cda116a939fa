/*
 * Presents a host-owned list of segments as a read-only observable collection of SegmentViewModel
 * items. The constructor builds a wrapper from a delegate that turns each native proxy into a
 * SegmentViewModel. It then creates an observer that ties the host collection and that wrapper to
 * ObservableItems, the inner collection handed to the base. Change notifications reach listeners
 * only while the observer holder yields a pointer. Disposal lets go of the wrapper and the
 * observer, then disposes the items still in the list, and disposes both holders last even when an
 * earlier step throws.
 */
using PelroLin.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
	[DefaultMember("Item")]
	public partial class SegmentCollection : ReadOnlyObservableCollection<SegmentViewModel>, IDisposable
	{
		/// <summary>
		/// Turns one native proxy pointer into the SegmentViewModel that stands for it in the list.
		/// </summary>
		public unsafe delegate SegmentViewModel ProxyWrapping(IObservableModelProxy* pItem);

		private bool m_IsDisposed;

		/// <summary>
		/// Kept in a field so the delegate stays referenced from this object while the wrapper
		/// built from it is alive; ReleaseManaged clears it only after resetting that wrapper.
		/// </summary>
		private ProxyWrapping m_ProxyWrapping;

		private readonly NativeWrapper m_spWrapping;

		private readonly NativeCollectionObserverHolder m_spCollectionObserver;

		/// <summary>
		/// Wraps the host's segment list: one segment per host object, kept in step with the list.
		/// </summary>
		public unsafe SegmentCollection(NativeStub50* collection)
			: base(new ObservableCollection<SegmentViewModel>())
		{
			// The base was given a fresh ObservableCollection, and ObservableItems casts
			// base.Items back to that type, so the inner list must stay an ObservableCollection.
			m_ProxyWrapping = proxy => new SegmentViewModel(proxy);
			m_spWrapping = new NativeWrapper(global::Module1.Wrap<NativeLayouts.NativeStateBlock>(m_ProxyWrapping));
			// The observer result is owned by m_spCollectionObserver, and ReleaseManaged passes it
			// back to Module1.Release.
			m_spCollectionObserver = new NativeCollectionObserverHolder(global::Module1.ObserveItems<NativeCollectionObserver, SegmentViewModel>(collection, m_spWrapping.ReadValue(), ObservableItems));
		}

		private unsafe void ReleaseManaged()
		{
			// A second call returns at once, so the observer is not released twice.
			if (m_IsDisposed)
			{
				return;
			}
			m_spWrapping.reset();
			m_ProxyWrapping = null;
			// The observer is released and reset before the items are walked; a change to
			// ObservableItems during the loop would make its enumerator throw.
			global::Module1.Release(m_spCollectionObserver.op_MemberSelection());
			m_spCollectionObserver.reset();
			IEnumerator<SegmentViewModel> enumerator = ObservableItems.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					// The null-conditional call skips any null item.
					SegmentViewModel current = enumerator.Current;
					((IDisposable)current)?.Dispose();
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			if (!m_IsDisposed)
			{
				ReleaseUnmanaged();
				m_IsDisposed = true;
			}
		}

		private void ReleaseUnmanaged()
		{
		}

		/// <summary>
		/// Change events reach listeners only while the observer holder yields a non-null pointer.
		/// </summary>
		protected override unsafe void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
		{
			if (m_spCollectionObserver.GetPointer() != null)
			{
				base.OnCollectionChanged(args);
			}
		}

		protected ObservableCollection<SegmentViewModel> ObservableItems
		{
			get
			{
				return (ObservableCollection<SegmentViewModel>)base.Items;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The nested finally blocks dispose the observer holder and then the wrapper, even if
			// ReleaseManaged or the first of them throws.
			if (disposing)
			{
				try
				{
					ReleaseManaged();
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
			else
			{
				ReleaseUnmanaged();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// After an explicit Dispose the object needs no finalizer pass.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
