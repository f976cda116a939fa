/*
 * Presents a host-side list as a read-only observable collection of string value view models.
 * Module1.ObserveItems feeds the inner collection, using a delegate that wraps each proxy. The
 * collection owns the wrapping-buffer holder and the observer holder. Dispose tears both down in a
 * fixed order and then disposes every non-null item still held.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using PelroLin.ViewModels;

namespace ManagedUI.Interop
{
	public unsafe class StringValueCollection : ReadOnlyObservableCollection<ConnectionViewModel.StringValueViewModel>, IDisposable
	{
		private bool m_IsDisposed;
		private ProxyWrapping m_ProxyWrapping;
		private readonly global::NativeBufferOwner m_spWrapping;
		private readonly global::ObserverHandle2 m_spCollectionObserver;

		public StringValueCollection(ObservableCollection<ConnectionViewModel.StringValueViewModel> items, global::NativeBufferOwner wrapping, global::ObserverHandle2 collectionObserver, ProxyWrapping proxyWrapping)
			: base(items)
		{
			m_spWrapping = wrapping;
			m_spCollectionObserver = collectionObserver;
			m_ProxyWrapping = proxyWrapping;
		}

		/// <summary>
		/// Wraps the host's list of strings: one item per host object, kept in step with the list.
		/// </summary>
		public StringValueCollection(global::NativeStub77* collection)
			: base(new ObservableCollection<ConnectionViewModel.StringValueViewModel>())
		{
			// Kept in a field so this object holds a reference to the delegate given to Wrap until
			// ReleaseResources clears it.
			m_ProxyWrapping = proxy => new ConnectionViewModel.StringValueViewModel(proxy);
			m_spWrapping = new global::NativeBufferOwner(global::Module1.Wrap<NativeLayouts.NativeBuffer>(m_ProxyWrapping));
			// ObserveItems receives the writable inner collection, which the read-only base gives
			// no way to change.
			m_spCollectionObserver = new global::ObserverHandle2(global::Module1.ObserveItems<global::ModelProxy, ConnectionViewModel.StringValueViewModel>(collection, m_spWrapping.GetValue(), ObservableItems));
		}

		private void ReleaseResources()
		{
			// A second call does nothing, because the flag is set only after every step below has
			// run.
			if (m_IsDisposed)
				return;
			m_spWrapping.reset();
			m_ProxyWrapping = null;
			// The observer pointer is read from its holder before reset is called on that holder.
			global::Module1.DetachObserver(m_spCollectionObserver.op_MemberSelection());
			m_spCollectionObserver.reset();
			foreach (ConnectionViewModel.StringValueViewModel item in ObservableItems)
			{
				if (item != null)
					((IDisposable)item).Dispose();
			}
			m_IsDisposed = true;
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
		{
			// Change events reach listeners only while the observer holder reports a non-null
			// pointer.
			if (m_spCollectionObserver.GetPointer() != null)
				base.OnCollectionChanged(args);
		}

		protected ObservableCollection<ConnectionViewModel.StringValueViewModel> ObservableItems
		{
			get { return (ObservableCollection<ConnectionViewModel.StringValueViewModel>)Items; }
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseResources();
				}
				finally
				{
					// The nested finally blocks dispose the observer holder even if
					// ReleaseResources throws, and the buffer holder even if that throws too.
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
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public unsafe delegate ConnectionViewModel.StringValueViewModel ProxyWrapping(global::IObservableModelProxy* proxy);
	}
}
