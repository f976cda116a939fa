using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using PelroLin.ViewModels;

namespace ManagedUI.Interop
{
    /// Read-only collection of the coolant rows of a native coolant reference collection (the left-out
    /// insert modal base calls it ToolCoolantReferenceCollectionViewModel).
    public class CoolantViewModel : ReadOnlyObservableCollection<ToolCoolantReferenceViewModel>, IDisposable
    {
        private bool m_IsDisposed;
        private ProxyWrapping m_ProxyWrapping;
        private readonly global::ProxyWrappingHandle m_spWrapping;
        private readonly global::CollectionObserverHandle m_spCollectionObserver;

        /// <summary>
        /// One row per host coolant; the rows then follow the host's inserts and removals.
        /// </summary>
        public unsafe CoolantViewModel(global::NativeStub79* collection)
            : base(new ObservableCollection<ToolCoolantReferenceViewModel>())
        {
            m_ProxyWrapping = proxy => new ToolCoolantReferenceViewModel(proxy);
            m_spWrapping = new global::ProxyWrappingHandle(global::Module1.Wrap<global::NativeLayouts.NativeBlock>(m_ProxyWrapping));
            m_spCollectionObserver = new global::CollectionObserverHandle(global::Module1.ObserveItems<NativeCollectionObserver, ToolCoolantReferenceViewModel>(collection, m_spWrapping.GetBlock(), ObservableItems));
        }

        protected override unsafe void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // Change notices are dropped once the native observer is gone.
            if (m_spCollectionObserver.GetObserver() != null)
            {
                base.OnCollectionChanged(args);
            }
        }

        protected ObservableCollection<ToolCoolantReferenceViewModel> ObservableItems
        {
            get
            {
                return (ObservableCollection<ToolCoolantReferenceViewModel>)Items;
            }
        }

        /// Dispose pattern implementation
        /// @param disposing
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing && !m_IsDisposed)
            {
                try
                {
                    // Wrapping is cut off and the observer detached before the rows are disposed.
                    m_spWrapping.reset();
                    m_ProxyWrapping = null;
                    global::Module1.DetachCollectionObserver(m_spCollectionObserver.op_MemberSelection());
                    m_spCollectionObserver.reset();
                    foreach (ToolCoolantReferenceViewModel item in ObservableItems)
                    {
                        if (item != null)
                        {
                            item.Dispose();
                        }
                    }
                    m_IsDisposed = true;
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
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public unsafe delegate ToolCoolantReferenceViewModel ProxyWrapping(global::IObservableModelProxy* modelProxy);
    }
}
