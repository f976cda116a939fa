/*
 * Mirrors a native collection of catalog item references as a read-only observable list of view
 * models. The constructor puts a delegate that turns each native proxy into a
 * CatalogItemReferenceViewModel into a native wrapping block. It then starts an item observer that
 * receives that block and the inner ObservableCollection to fill. Change notifications pass on
 * only while the observer handle holds an observer pointer. Dispose removes the wrapping and the
 * observer before it disposes the view models the list still holds.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using PelroLin.ViewModels;

namespace ManagedUI
{
    namespace Interop
    {
        /// Read-only collection of catalog item reference view models backed by a native collection.
        public partial class CatalogItemReferenceCollection : ReadOnlyObservableCollection<CatalogItemReferenceViewModel>, IDisposable
        {
            private bool m_IsDisposed;
            /// <summary>
            /// Keeping the delegate in a field holds a reference to it while the native wrapping
            /// block may call it; Dispose clears it only after that block is reset.
            /// </summary>
            private ProxyWrapping m_ProxyWrapping;
            private readonly global::ProxyWrappingHandle m_spWrapping;
            private readonly global::CollectionObserverHandle m_spCollectionObserver;

            /// <summary>
            /// One entry per host item; the entries then follow the host's inserts and removals.
            /// </summary>
            public unsafe CatalogItemReferenceCollection(global::NativeStub51* collection)
                : base(new ObservableCollection<CatalogItemReferenceViewModel>())
            {
                m_ProxyWrapping = proxy => new CatalogItemReferenceViewModel(proxy);
                m_spWrapping = new global::ProxyWrappingHandle(global::Module1.Wrap<global::NativeLayouts.NativeBlock>(m_ProxyWrapping));
                // ObservableItems is the same list the base wraps, so entries the observer adds
                // show up through this read-only view.
                m_spCollectionObserver = new global::CollectionObserverHandle(global::Module1.ObserveItems<NativeCollectionObserver, CatalogItemReferenceViewModel>(collection, m_spWrapping.GetBlock(), ObservableItems));
            }

            protected override unsafe void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
            {
                // Notifications reach subscribers only while the handle reads a non-null observer
                // pointer.
                if (m_spCollectionObserver.GetObserver() != null)
                {
                    base.OnCollectionChanged(args);
                }
            }

            protected ObservableCollection<CatalogItemReferenceViewModel> ObservableItems
            {
                get
                {
                    // The cast always succeeds because the constructor gives the base an
                    // ObservableCollection, which becomes Items.
                    return (ObservableCollection<CatalogItemReferenceViewModel>)Items;
                }
            }

            /// Dispose pattern implementation
            /// @param disposing
            protected virtual unsafe void Dispose(bool disposing)
            {
                // The flag makes repeat calls do nothing; with disposing false nothing is
                // released.
                if (disposing && !m_IsDisposed)
                {
                    try
                    {
                        m_spWrapping.reset();
                        m_ProxyWrapping = null;
                        // The observer is detached and reset before the loop below, so the host no
                        // longer changes the list while its entries are being disposed.
                        global::Module1.DetachCollectionObserver(m_spCollectionObserver.op_MemberSelection());
                        m_spCollectionObserver.reset();
                        foreach (CatalogItemReferenceViewModel item in ObservableItems)
                        {
                            // The null test lets entries that hold no view model pass without
                            // error.
                            if (item != null)
                            {
                                item.Dispose();
                            }
                        }
                        if (!m_IsDisposed)
                        {
                            m_IsDisposed = true;
                        }
                    }
                    finally
                    {
                        // The handles are freed in finally blocks, so their native memory is
                        // released even if disposing a view model throws.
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

            /// <summary>
            /// The factory the wrapping block calls for each host item: it takes the item's proxy
            /// pointer and returns the view model placed in the list.
            /// </summary>
            public unsafe delegate CatalogItemReferenceViewModel ProxyWrapping(global::IObservableModelProxy* modelProxy);
        }  // class CatalogItemReferenceCollection
    }  // namespace Interop
}  // namespace ManagedUI
