namespace ManagedUI.Interop
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    using IComponentTab = Cnc.Tool.Applets.LatheCenterDesigner.Observable.IComponentTab;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ComponentTabModel : IViewModelBase, IDisposable
    {
        public static string IsInvalidPropertyName;
        public static string ErrorSeverity;
        public static string WarningSeverity;
        public static string InformationSeverity;

        private PropertyChangedEventHandler m_PropertyChangedHandler;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
        protected readonly ComponentTabNativeHolder m_spNativeModel;
        protected unsafe IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        private readonly ComponentTabObserverHolder m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        private void ReleaseNativeResources()
        {
        }

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.m_PropertyChangedHandler = (PropertyChangedEventHandler) Delegate.Combine(this.m_PropertyChangedHandler, value); GC.KeepAlive(this); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.m_PropertyChangedHandler = (PropertyChangedEventHandler) Delegate.Remove(this.m_PropertyChangedHandler, value); GC.KeepAlive(this); }
        }

        [SpecialName]
        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
        {
            PropertyChangedEventHandler handler = this.m_PropertyChangedHandler;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public unsafe virtual bool HasErrors
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return NativeHost.Native.Of(this.RawNativeModel).Get<bool>("HasErrors"); }
        }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Combine(this.m_ErrorsChangedHandler, value); GC.KeepAlive(this); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Remove(this.m_ErrorsChangedHandler, value); GC.KeepAlive(this); }
        }

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = this.m_ErrorsChangedHandler;
            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        ///<summary>Gets the IsInvalid.</summary>
        public unsafe bool IsInvalid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return NativeHost.Native.Of(this.RawNativeModel).Get<bool>("IsInvalid"); }
        }

        [Browsable(false)]
        public unsafe IComponentTab* RawNativeModel
        {
            get { IComponentTab* RetVal_6 = this.m_spNativeModel.GetNativeModel(); GC.KeepAlive(this); return RetVal_6; }
        }

        /// <summary>
        /// Holds the native component tab and observes it: each change of a host value is raised under
        /// its name.
        /// </summary>
        protected unsafe ComponentTabModel(IComponentTab* model)
        {
            this.m_spNativeModel = new ComponentTabNativeHolder(model);
            this.m_spModelObserver = new ComponentTabObserverHolder(Module1.Observe<IntPtr>(model, this.RaisePropertyChanged));
            this.m_pModelProxy = (IObservableModelProxy*) model;
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native component tab.
        /// </summary>
        private void OnDisposing()
        {
            Action propertyDestroyer = this.m_PropertyDestroyer;
            this.m_PropertyDestroyer = null;
            if (propertyDestroyer != null)
            {
                propertyDestroyer();
            }
            this.m_spNativeModel.reset();
            this.m_IsDisposed = true;
        }

        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            if ((this.m_PropertyDestroyer == null) || (Array.LastIndexOf(this.m_PropertyDestroyer.GetInvocationList(), destroyer) == -1))
            {
                this.m_PropertyDestroyer = (Action) Delegate.Combine(this.m_PropertyDestroyer, destroyer);
            }
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.OnDisposing();
                }
                finally
                {
                    try
                    {
                        this.m_spModelObserver.Dispose();
                    }
                    finally
                    {
                        this.m_spNativeModel.Dispose();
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
    }
}
