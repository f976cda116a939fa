namespace ManagedUI.Interop
{
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    /// <summary>Provides common functionality...</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ToolListModelBase : IViewModelBase, IDisposable
    {
        /// <summary>Name of the IsInvalid property.</summary>
        public static string IsInvalidPropertyName;
        /// <summary>Property name for error severity.</summary>
        public static string ErrorSeverity;
        /// <summary>Property name for warning severity.</summary>
        public static string WarningSeverity;
        /// <summary>Property name for information severity.</summary>
        public static string InformationSeverity;

        public virtual event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the PropertyChanged event for the specified property.
        /// </summary>
        protected virtual void raise_PropertyChanged(object a_0, PropertyChangedEventArgs a_1)
        {
            PropertyChangedEventHandler tmpHandler = PropertyChanged;
            if (tmpHandler != null) tmpHandler(a_0, a_1);
        }
        /// <summary>
        /// Raises the PropertyChanged event for the specified property.
        /// </summary>
        public virtual void RaisePropertyChanged(String @propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(@propertyName));
        }
        public virtual unsafe Boolean HasErrors {
            [return: MarshalAs(UnmanagedType.U1)]
            get => NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors");
        }
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        /// <summary>
        /// Raises the ErrorsChanged event for the specified property.
        /// </summary>
        protected virtual void raise_ErrorsChanged(object a_0, DataErrorsChangedEventArgs a_1)
        {
            EventHandler<DataErrorsChangedEventArgs> tmpHandler = ErrorsChanged;
            if (tmpHandler != null) tmpHandler(a_0, a_1);
        }
        /// <summary>
        /// Gets a value indicating whether any child View Model or this View Model has any errors.
        /// </summary>
        public unsafe Boolean IsInvalid {
            [return: MarshalAs(UnmanagedType.U1)]
            get => NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid");
        }

        protected readonly global::ToolListHandle m_spNativeModel;
        protected unsafe global::IObservableModelProxy* m_pModelProxy;

        /// <summary>
        /// Do not call this from the ctor / Initialize().
        /// </summary>
        [Browsable(false)]
        public unsafe Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList* RawNativeModel {
            get {
                Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList* tmp = m_spNativeModel.GetToolList();
                System.GC.KeepAlive(this);
                return tmp;
            }
        }

        protected bool m_InPropertyDestroyer;

        private readonly global::ToolListObserverHandle m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        /// <summary>
        /// Holds the native model and observes it: each change of a host value is raised under its
        /// name.
        /// </summary>
        protected unsafe ToolListModelBase(Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList* model)
        {
            m_spNativeModel = new global::ToolListHandle(model);
            m_spModelObserver = new global::ToolListObserverHandle(global::Module1.Observe<IntPtr>(model, RaisePropertyChanged));
            m_pModelProxy = (global::IObservableModelProxy*)model;
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native model.
        /// </summary>
        private void DestroyModelProperties()
        {
            Action propertyDestroyer = m_PropertyDestroyer;
            m_PropertyDestroyer = null;
            propertyDestroyer?.Invoke();
            m_spNativeModel.reset();
            m_IsDisposed = true;
        }

        /// <summary>
        /// Registers a model destroyer to be called when the whole model is being released.
        /// Called automatically when a property can be null or empty (string).
        /// </summary>
        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
                m_PropertyDestroyer += destroyer;
            System.GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DestroyModelProperties();
                }
                finally { try { m_spModelObserver.Dispose(); } finally { m_spNativeModel.Dispose(); } }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Raises the ErrorsChanged event for the specified property.
        /// </summary>
        public void RaiseErrorsChanged(String @propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(@propertyName));
        }

        protected unsafe void InitReferenceCollection(ref StandardSizeToolReferenceList @field, Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolReferenceCollection* collection)
        {
            @field = new StandardSizeToolReferenceList((global::NativeStub49*)collection);
        }

        protected unsafe void InitSizeToolCollection(ref DrillColumnNameCollection @field, global::NativeWord42* collection)
        {
            @field = new DrillColumnNameCollection((global::NativeStub71*)collection);
        }

        protected unsafe void InitFilterCollection(ref IntegerValueList @field, global::NativeWord47* collection)
        {
            @field = new IntegerValueList((global::NativeStub76*)collection);
        }

        protected unsafe void InitMeasurementCollection(ref SpotDrillColumnNameValueList @field, global::NativeWord44* collection)
        {
            @field = new SpotDrillColumnNameValueList((global::NativeStub73*)collection);
        }

        protected unsafe void InitRecentCollection(ref CenterDrillColumnNameValueList @field, global::NativeWord41* collection)
        {
            @field = new CenterDrillColumnNameValueList((global::NativeStub70*)collection);
        }

        protected unsafe void InitStandardCollection(ref BradPointDrillColumnNameValueList @field, global::NativeWord40* collection)
        {
            @field = new BradPointDrillColumnNameValueList((global::NativeStub69*)collection);
        }

        protected unsafe void InitValueCollection(ref TapDrillColumnNameValueList @field, global::NativeWord45* collection)
        {
            @field = new TapDrillColumnNameValueList((global::NativeStub74*)collection);
        }
    }
}
