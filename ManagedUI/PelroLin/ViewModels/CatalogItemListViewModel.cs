/*
 * View model for a catalog item list that exposes the host list's entries as an Items collection.
 * The base constructor runs first and starts observing the list. This constructor then builds the
 * collection and registers DestroyItemsProperty, which the base calls during Dispose to clear
 * Items, announce the change and dispose the collection.
 */
using ManagedUI.Interop;
using ManagedUI;

namespace PelroLin.ViewModels
{
    public class CatalogItemListViewModel : global::ManagedUI.Interop.CatalogItemListModelBase
    {
        private bool m_IsDisposed = false;
        private global::ManagedUI.Interop.CatalogItemReferenceCollection m_Items;

        /// <summary>
        /// The entries are the host list's child of that name.
        /// </summary>
        public unsafe CatalogItemListViewModel(global::Cnc.Tool.Applets.Observable.ICatalogItemList* model)
            : base(model)
        {
            // Items is built only after the base constructor, so the native list and its observer
            // already exist.
            InitializeCollection(ref m_Items, global::NativeHost.Native.Wrap<global::ICatalogItemReferenceCollection>(global::NativeHost.Native.Of(model).Child("Items")));
            // RegisterPropertyDestroyer ignores a repeat, so the collection is disposed only once.
            RegisterPropertyDestroyer(DestroyItemsProperty);
        }
        /// Items property
        /// CatalogItemReferenceCollection
        public global::ManagedUI.Interop.CatalogItemReferenceCollection Items
        {
            get
            {
                return m_Items;
            }
        }
        /// Destroy the Items property
        private void DestroyItemsProperty()
        {
            m_InPropertyDestroyer = true;
            global::ManagedUI.Interop.CatalogItemReferenceCollection tmpItems = m_Items;
            m_Items = null;
            // Raised while the field is already null, so bound views let go of the collection
            // before it is disposed.
            RaisePropertyChanged("Items");
            if (tmpItems != null)
            {
                tmpItems.Dispose();
            }
        }

        /// Dispose pattern implementation
        /// @param disposing
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose managed resources
                try
                {
                    // This flag is separate from the base's private one, and the base is told to
                    // dispose either way.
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
                    // Passes false on, and the base then releases nothing.
                    base.Dispose(false);
                }
            }
        }
    }  // class CatalogItemListViewModel
}
