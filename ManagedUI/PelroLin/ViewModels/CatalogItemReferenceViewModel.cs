/*
 * View model for one catalog item reference. CatalogItemReferenceCollection creates one from each
 * proxy pointer passed to its wrapping delegate and disposes it when the collection is disposed.
 * All observation and teardown live in the base class.
 */
using ManagedUI.Interop;
using ManagedUI;

namespace PelroLin.ViewModels
{
    public class CatalogItemReferenceViewModel : global::ManagedUI.Interop.CatalogItemReferenceModelBase
    {
        private bool m_IsDisposed = false;

        /// <summary>
        /// One entry of the host's catalog list.
        /// </summary>
        public unsafe CatalogItemReferenceViewModel(global::IObservableModelProxy* proxy)
            : base((global::ICatalogItemReference*)proxy)
        {
        }

        /// Dispose pattern implementation
        /// @param disposing
        protected override void Dispose(bool disposing)
        {
            // Marks this level as disposed, then always calls the base so its handles are
            // released.
            if (disposing)
            {
                // dispose managed resources
                try
                {
                    if (!m_IsDisposed)
                    {
                        m_IsDisposed = true;
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }  // class CatalogItemReferenceViewModel
}
