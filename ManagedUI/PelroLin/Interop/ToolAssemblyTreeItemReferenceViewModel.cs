namespace PelroLin.Interop
{
    using global::System;
    using global::System.ComponentModel;
    using global::ManagedUI.Interop;


    /// <summary>
    /// Lathe tree node view model, the twin of MillToolAssemblyTreeItemReferenceViewModel: owns its
    /// child collection and disposes it when torn down; its boundary validation error is the host
    /// item's, and each change of a host value is raised by name.
    /// </summary>
    unsafe public class ToolAssemblyTreeItemReferenceViewModel : INotifyPropertyChanged, IDisposable
    {
        #region Fields
        private readonly global::IObservableModelProxy* m_pModelProxy;
        private readonly global::TreeItemReferenceObserverHandle m_spModelObserverImpl;
        private ToolAssemblyTreeItemCollection m_Children;
        private bool m_IsExpanded;

        #endregion

        public ToolAssemblyTreeItemReferenceViewModel(global::IObservableModelProxy* proxy)
        {
            this.m_pModelProxy = proxy;
            this.m_spModelObserverImpl = new global::TreeItemReferenceObserverHandle(global::Module1.Observe<global::TreeItemObserverTarget>(proxy, this.RaisePropertyChanged));
            this.m_Children = new ToolAssemblyTreeItemCollection((global::NativeHandleM*)global::NativeHost.Native.Wrap<global::IToolAssemblyTreeItemReferenceCollection>(global::NativeHost.Native.Of(proxy).Child("Children")));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Properties
        public ToolAssemblyTreeItemCollection Children
        {
            get {
                return this.m_Children;
            }
        }

        public bool IsExpanded
        {
            get {
                return this.m_IsExpanded;
            }
            set {
                if (this.m_IsExpanded != value)
                {
                    this.m_IsExpanded = value;
                    this.RaisePropertyChanged("IsExpanded");
                }
            }
        }

        public string BoundaryValidationError
        {
            get {
                return global::NativeHost.Native.Of(this.m_pModelProxy).Get<string>("BoundaryValidationError");
            }
        }

        #endregion

        /// <summary>
        /// The children go first, then the observer stops; a second call finds no children.
        /// </summary>
        public void Dispose()
        {
            ToolAssemblyTreeItemCollection children = this.m_Children;
            this.m_Children = null;
            if (children != null)
            {
                children.Dispose();
            }
            this.m_spModelObserverImpl.Dispose();
        }
    }
}
