/*
 * A read-only, observable list of tree item view models kept in step with a native collection. The
 * constructor creates a wrapping delegate that turns a native proxy into a view model and wraps it
 * in a CollectionWrappingHandle. It then passes that handle, the native collection and the inner
 * list to Module1.ObserveItems, whose result a CollectionObserverHandle3 holds. Teardown reverses
 * this: it points both handles at null, releases the observer, disposes the items, and then
 * disposes the two handles.
 */
namespace ManagedUI.Interop
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Reflection;
    using global::System.Runtime.ExceptionServices;
    using global::System.Runtime.InteropServices;
    using global::PelroLin.Interop;
     

    [DefaultMember("Item")]
    unsafe public partial class TreeItemReferenceCollection : ReadOnlyObservableCollection<MillToolAssemblyTreeItemReferenceViewModel>, IDisposable
    {
        #region Delegates
        unsafe public delegate MillToolAssemblyTreeItemReferenceViewModel ProxyWrapping(global::IObservableModelProxy* proxy);
         
        #endregion
         
        #region Fields
        private bool m_IsDisposed;
        /// <summary>
        /// Held in a field, so the delegate stays reachable while the collection keeps it.
        /// </summary>
        private ProxyWrapping m_ProxyWrapping;
        private readonly global::CollectionWrappingHandle m_spWrapping;
        private readonly global::CollectionObserverHandle3 m_spCollectionObserver;
         
        #endregion

        /// <summary>
        /// One tree item view model per host item, made through the wrapping delegate; the observer
        /// keeps the items in step with the host list.
        /// </summary>
        unsafe public TreeItemReferenceCollection(global::NativeHandleJ* collection)
            : base(new ObservableCollection<MillToolAssemblyTreeItemReferenceViewModel>())
        {
            // Each native proxy passed to this delegate becomes a new
            // MillToolAssemblyTreeItemReferenceViewModel, which builds its own Children in turn.
            this.m_ProxyWrapping = proxy => new MillToolAssemblyTreeItemReferenceViewModel(proxy);
            this.m_spWrapping = new global::CollectionWrappingHandle(global::Module1.Wrap<global::Standard.NativeHandleBlock>(this.m_ProxyWrapping));
            // this.Items is the ObservableCollection given to the base constructor, so anything
            // put into it surfaces through this read-only view's CollectionChanged.
            this.m_spCollectionObserver = new global::CollectionObserverHandle3(global::Module1.ObserveItems<CollectionNative, MillToolAssemblyTreeItemReferenceViewModel>(collection, this.m_spWrapping.GetNativeHandle(), (IList<MillToolAssemblyTreeItemReferenceViewModel>)this.Items));
        }
         
        #region Methods
        unsafe private void WrappingCollection()
        {
            // A second call returns here, so the observer pointer is released and the items are
            // disposed once.
            if (this.m_IsDisposed)
            {
                return;
            }
            // Assigning null builds a fresh block around a null pointer and frees the block that
            // held the factory.
            this.m_spWrapping.op_Assign(null);
            this.m_ProxyWrapping = null;
            // The observer pointer must be read now: the op_Assign below replaces the block with
            // one holding null.
            Module1.Release(this.m_spCollectionObserver.op_MemberSelection());
            this.m_spCollectionObserver.op_Assign(null);
            // Disposing each item runs its base teardown, which sets its Children to null and
            // disposes that collection, so the whole subtree is disposed.
            foreach (MillToolAssemblyTreeItemReferenceViewModel item in this)
            {
                if (item != null)
                {
                    item.Dispose();
                }
            }
            if (!this.m_IsDisposed)
            {
                this.ReleaseNativeResources();
                this.m_IsDisposed = true;
            }
        }
        private void ReleaseNativeResources()
        {
        }
         
        #endregion

        #region Dispose
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing true, the items go first, then the observer handle, then the wrapping
            // handle; each later step sits in a finally.
            if (disposing)
            {
                try
                {
                    this.WrappingCollection();
                }
                finally
                {
                    try
                    {
                        this.m_spCollectionObserver.Dispose();
                    }
                    finally
                    {
                        this.m_spWrapping.Dispose();
                        
                    }
                }
                return;
            }
            this.ReleaseNativeResources();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}
