#pragma warning disable 108 // 'new' keyword hiding

using System;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Windows = global::System.Windows;

namespace ManagedUI.Interop
{
    /// <summary>Represents an interop-wrapped ReadOnlyObservableCollection&lt;T> class object, or class object that inherits from interop-wrapped ReadOnlyObservableCollection&lt;T> where T is type PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.TapDrillColumnNameValueViewModel.</summary>
    public class TapDrillColumnNameValueList : ReadOnlyObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.TapDrillColumnNameValueViewModel>, IDisposable
    {
        /// <summary>Represents the delegate that wraps managed code as unmanaged code.</summary>
        public unsafe delegate PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.TapDrillColumnNameValueViewModel ProxyWrapping(global::IObservableModelProxy* pProxy);

        private bool m_IsDisposed;
        private ProxyWrapping m_ProxyWrapping;
        private readonly global::TapDrillWrappingHandle m_spWrapping;
        private readonly global::TapDrillObserverHandle m_spCollectionObserver;

        /// <summary>
        /// Wraps the host's list: one item per host object, made by the wrapping delegate and kept in
        /// step with the host's inserts and removals.
        /// </summary>
        public unsafe TapDrillColumnNameValueList(global::NativeStub74* collection)
            : base(new ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.TapDrillColumnNameValueViewModel>())
        {
            m_ProxyWrapping = pProxy => new PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.TapDrillColumnNameValueViewModel(pProxy);
            m_spWrapping = new global::TapDrillWrappingHandle(global::Module1.Wrap<NativeLayouts.MillDesignerRefA>(m_ProxyWrapping));
            m_spCollectionObserver = new global::TapDrillObserverHandle(global::Module1.ObserveItems<ManagedHandleO, PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.TapDrillColumnNameValueViewModel>(collection, m_spWrapping.GetPointer(), ObservableItems));
        }

        /// <summary>
        /// Tears down in a fixed order: drop the wrapping, clear the delegate, pass the live
        /// observer to Module1.Release, reset the observer, then dispose the items. Module1.Release must
        /// run before reset, because reset is what makes op_MemberSelection stop returning the live
        /// observer.
        /// </summary>
        private unsafe void _Dispose()
        {
            if (m_IsDisposed)
                return;
            m_spWrapping.reset();
            m_ProxyWrapping = null;
            global::Module1.Release(m_spCollectionObserver.op_MemberSelection());
            m_spCollectionObserver.reset();

            // Items are disposed only after the observer is reset, so any change they raise is no
            // longer forwarded as CollectionChanged. Null entries are skipped.
            using (var enumerator = ObservableItems.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var pItem = enumerator.Current;
                    if (pItem != null)
                        pItem.Dispose();
                }
            }

            // The empty _Dispose(true) step runs only once, as do the other steps above.
            if (!m_IsDisposed)
            {
                _Dispose(true);
                m_IsDisposed = true;
            }
        }
        private void _Dispose(bool disposing) { }

        /// <summary>Raises the CollectionChanged event with the provided data.</summary>
        /// <param name="args">The information about the change to the collection.</param>
        protected override unsafe void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            // Change notifications are forwarded only while the observer pointer is non-null.
            // After _Dispose resets the observer, the list stays silent.
            if (m_spCollectionObserver.GetPointer() != null)
                base.OnCollectionChanged(args);
        }

        /// <summary>Gets the underlying ObservableCollection instance.</summary>
        protected ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.TapDrillColumnNameValueViewModel> ObservableItems { get { return (ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.TapDrillColumnNameValueViewModel>)Items; } }

        #region IDisposable
        /// <summary>
        /// The nested finally blocks make sure both handles are disposed even if an earlier step
        /// throws: the observer first, then the wrapping.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        /// <summary>Releases resources used by this class object.</summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources or false to release unmanaged resources only; otherwise, false to release unmanaged resources.
        /// </param>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _Dispose();
                }
                finally
                {
                    try
                    {
                        m_spCollectionObserver.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_spWrapping.Dispose();
                        }
                        finally
                        {
                        }
                    }
                }
            }
            else
            {
                // On the finalizer path (disposing is false), the handles are not touched, since
                // they may already have been finalized.
                _Dispose(false);
            }
        }
        /// <summary>Releases resources used by this class object.</summary>
        public void Dispose()
        {
            // KeepAlive keeps this list reachable until the native release has finished, so it is
            // not finalized partway through.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}
