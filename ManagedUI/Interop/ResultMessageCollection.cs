/*
 * Presents host result messages as a read-only observable list of ResultMessageViewModel items,
 * backed by an inner ObservableCollection. The constructor turns a lambda into a native wrapping
 * object. It passes that object's pointer, the host collection and the inner list to
 * Module1.ObserveItems, and keeps the returned observer in m_spCollectionObserver. Change events
 * pass through only while that observer holds a handle. Disposing releases the wrapping, the
 * observer and the items before freeing both native holders.
 */
using System.Xml.Serialization;
using System;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using ManagedUI.Interop;

namespace ManagedUI.Interop
{
	public unsafe partial class ResultMessageCollection : ReadOnlyObservableCollection<PelroLin.ViewModels.ResultMessageViewModel>, IDisposable
	{
		/// <summary>
		/// Lets releaseWrapperResources run its body once; later calls return at once.
		/// </summary>
		private bool m_IsDisposed = false;
		private ProxyWrapping m_ProxyWrapping;
		public unsafe delegate PelroLin.ViewModels.ResultMessageViewModel ProxyWrapping(global::IObservableModelProxy* modelProxy);
		private readonly global::NativeResultMessageWrapping m_spWrapping;
		private readonly global::NativeResultCollectionObserver m_spCollectionObserver;

		/// <summary>
		/// Wraps the host's message list: one message view model per host message, made through
		/// ProxyWrapping; the items then follow the host list.
		/// </summary>
		public unsafe ResultMessageCollection(global::NativeStub56* collection)
			: base(new System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.ResultMessageViewModel>())
		{
			// Each proxy becomes a fresh ResultMessageViewModel, and the lambda stays referenced
			// through m_ProxyWrapping until release sets it to null.
			m_ProxyWrapping = proxy => new PelroLin.ViewModels.ResultMessageViewModel(proxy);
			m_spWrapping = new global::NativeResultMessageWrapping(global::Module1.Wrap<global::NativeValue64>(m_ProxyWrapping));
			// ObservableItems is the list given to the base constructor, so this read-only view
			// reflects whatever is put in the list handed over here.
			m_spCollectionObserver = new global::NativeResultCollectionObserver(global::Module1.ObserveItems<NativeResultCollection, PelroLin.ViewModels.ResultMessageViewModel>(collection, m_spWrapping.GetPointer(), ObservableItems));
		}

		private unsafe void releaseWrapperResources()
		{
			if (m_IsDisposed)
			{
				return;
			}
			m_spWrapping.reset();
			m_ProxyWrapping = null;
			// The observer pointer is passed to Release before reset below clears the holder.
			global::Module1.Release(m_spCollectionObserver.op_MemberSelection());
			m_spCollectionObserver.reset();
			// Items are disposed only after the observer has been released; null entries are
			// skipped.
			foreach (var observable in ObservableItems)
			{
				observable?.Dispose();
			}
			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
		}

		protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
		{
			if (m_spCollectionObserver.GetObserverHandle() != null)
			{
				base.OnCollectionChanged(args);
			}
		}

		protected System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.ResultMessageViewModel> ObservableItems
		{
			// The cast holds because the base was built around an ObservableCollection, which
			// Items returns.
			get { return (System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.ResultMessageViewModel>)Items; }
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The nested finally blocks dispose the observer and then the wrapping holder,
				// even when an earlier step throws.
				try
				{
					releaseWrapperResources();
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
				// Do nothing yet
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
