namespace ManagedUI.Interop
{
    using ManagedUI.Interop;

    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    /// <summary>Provides common functionality...</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ToolReferenceModelBase : IViewModelBase, IDisposable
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

        protected readonly global::NativeStandardSizeToolHandle m_spNativeModel;
        protected unsafe global::IObservableModelProxy* m_pModelProxy;

        /// <summary>
        /// Do not call this from the ctor / Initialize().
        /// </summary>
        [Browsable(false)]
        public unsafe Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolReference* RawNativeModel {
            get {
                Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolReference* tmp = m_spNativeModel.GetNative();
                System.GC.KeepAlive(this);
                return tmp;
            }
        }

        protected bool m_InPropertyDestroyer;

        private readonly global::NativeResetHandle m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        /// <summary>
        /// Holds the native model and observes it: each change of a host value is raised under its
        /// name.
        /// </summary>
        protected unsafe ToolReferenceModelBase(Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolReference* model)
        {
            m_spNativeModel = new global::NativeStandardSizeToolHandle(model);
            m_spModelObserver = new global::NativeResetHandle(global::Module1.Observe<IntPtr>(model, RaisePropertyChanged));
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

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DestroyModelProperties();
                }
                finally { try { m_spModelObserver.Dispose(); } finally { try { m_spNativeModel.Dispose(); } finally { } } }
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
    }
}
