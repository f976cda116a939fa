/*
 * Wraps one native tree item as a view model with a child collection and an expanded flag. The
 * constructor reads the item's Children child from the host and hands it to the Children setter
 * through SetCollection. Disposing the item runs the base teardown, which sets Children to null;
 * that disposes the child collection and, through it, the child items. IsExpanded lives on the
 * managed side and raises PropertyChanged when it changes.
 */
namespace PelroLin.Interop
{
    using global::System;
    using global::System.Runtime.ExceptionServices;
    using global::System.Runtime.InteropServices;
    using global::ManagedUI.Interop;
     

    unsafe public class MillToolAssemblyTreeItemReferenceViewModel : NativeObservableBase
    {
        #region Enums
        //
        // Nested Types
        //
        
        public enum TreeItemType
        {
            /// <summary>
            /// Holder to UndefinedTool take 0 to 3 in declaration order.
            /// </summary>
            Holder = 0,
            UndefinedHolder,
            Tool,
            UndefinedTool
        }
         
        #endregion
         
        #region Fields
        private bool m_IsDisposed;
        private TreeItemReferenceCollection m_Children;
        private bool m_IsExpanded;
         
        #endregion

        /// <summary>
        /// The tree item over the host's item that the collection hands over; its children follow
        /// the host's list of them.
        /// </summary>
        public MillToolAssemblyTreeItemReferenceViewModel(global::IObservableModelProxy* proxy)
            : base((global::IMillToolAssemblyTreeItemReference*)proxy)
        {
            // The host's Children child is wrapped as a collection pointer. SetCollection builds a
            // TreeItemReferenceCollection from it, and that collection's wrapping delegate calls
            // this same constructor, so nested items are made the same way.
            base.SetCollection(v => this.Children = v, global::NativeHost.Native.Wrap<global::IMillToolAssemblyTreeItemReferenceCollection>(global::NativeHost.Native.Of(proxy).Child("Children")));
        }
         
        #region Properties
        public TreeItemReferenceCollection Children
        {
            get {
                return this.m_Children;
            }
             private set {
                // Teardown calls this setter with null: nothing is registered, m_Children is
                // cleared, Children is raised, and the old collection is disposed, which disposes
                // its items in turn.
                if (value != null)
                {
                    base.RegisterPropertyDestroyer(new Action<TreeItemReferenceCollection>(v => this.Children = v));
                }
                TreeItemReferenceCollection oldChildren;
                TreeItemReferenceCollection currentChildren = this.m_Children;
                if (currentChildren != value)
                {
                    oldChildren = currentChildren;
                    this.m_Children = value;
                    base.RaisePropertyChanged("Children");
                    if (oldChildren != null)
                    {
                        oldChildren.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public bool IsExpanded
        {
            get {
                return this.m_IsExpanded;
            }
            set {
                // Managed only: nothing is sent to the host, and setting the same value raises
                // nothing.
                if (this.m_IsExpanded != value)
                {
                    this.m_IsExpanded = value;
                    base.RaisePropertyChanged("IsExpanded");
                }
            }
        }
         
        #endregion

        #region Dispose
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The flag is set before base.Dispose(true), which does the actual teardown of
                    // Children and the handles.
                    if (!this.m_IsDisposed)
                    {
                        this.m_IsDisposed = true;
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            try
            {
            }
            finally
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}
