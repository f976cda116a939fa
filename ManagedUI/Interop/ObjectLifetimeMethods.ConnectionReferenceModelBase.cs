using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;

namespace ManagedUI.Interop
{
    /// <summary>
    /// Base view-model bound to a native connection reference model.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public unsafe partial class ConnectionReferenceModelBase : IViewModelBase, IDisposable
    {
        #region [For internal use only] IsInvalidPropertyName
        /// <summary>
        /// The name of the Validation Error Property which the error object is attached to.
        /// </summary>
        public static string IsInvalidPropertyName;
        #endregion

        #region [For internal use only] ErrorSeverity
        /// <summary>
        /// The severity of the error.
        /// </summary>
        public static string ErrorSeverity;
        #endregion

        #region [For internal use only] WarningSeverity
        /// <summary>
        /// The severity of the warning.
        /// </summary>
        public static string WarningSeverity;
        #endregion

        #region [For internal use only] InformationSeverity
        /// <summary>
        /// The information of the error.
        /// </summary>
        public static string InformationSeverity;
        #endregion

        /// <summary>
        /// Unlike the threading base, the severity statics here have no initializer and stay null
        /// unless set elsewhere.
        /// </summary>
        private PropertyChangedEventHandler m_PropertyChanged;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
        protected readonly global::ConnectionReferenceHandle m_spNativeModel;
        protected global::IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        private readonly global::ConnectionReferenceObserverHandle m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        /// <summary>
        /// Synchronized accessors lock on the instance while combining handlers.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value);
            }
        }

        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The local copy guards against a handler being removed between the check and the
            // invocation.
            PropertyChangedEventHandler handler = m_PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChanged, value);
            }
        }

        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Pointer to the native model.
        /// </summary>
        [Browsable(false)]
        public global::IConnectionReference* RawNativeModel
        {
            get
            {
                // Valid only while m_spNativeModel is undisposed.
                return m_spNativeModel.GetModelPointer();
            }
        }

        /// <summary>
        /// Holds the native counterpart of the data model and observes it: each change of a host value is
        /// raised under its name.
        /// </summary>
        protected ConnectionReferenceModelBase(global::ManagedUI.Data.Model model)
        {
            global::IConnectionReference* native = global::NativeHost.Native.Wrap<global::IConnectionReference>(model.Native);
            m_spNativeModel = new global::ConnectionReferenceHandle(native);
            m_spModelObserver = new global::ConnectionReferenceObserverHandle(global::Module1.Observe<IntPtr>(native, RaisePropertyChanged));
            m_pModelProxy = (global::IObservableModelProxy*)native;
        }

        /// <summary>
        /// The values are read from the native model as they are asked for, so none is loaded ahead.
        /// </summary>
        protected void InitializeAllPropertyValues(bool isList = false)
        {
        }

        /// <summary>
        /// Releases every registered property once, then lets go of the native model.
        /// </summary>
        private void disposing_call_Finalize()
        {
            Action propertyDestroyer = m_PropertyDestroyer;
            m_PropertyDestroyer = null;
            propertyDestroyer?.Invoke();
            m_spNativeModel.reset();
            m_IsDisposed = true;
        }

        /// <summary>
        /// Frees the resources owned by this viewmodel.
        /// </summary>
        /// <param name = "disposing"><see langword = "true"/> when called from <see cref="Dispose()">Dispose</see>, otherwise called from the finalizer.</param>
        /// <remarks>
        /// When <paramref name="disposing"/> is <b>true</b>, the model observer and the native model are disposed of.
        /// Derived viewmodels should always call <b>base.Dispose(disposing)</b>.
        /// </remarks>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]  bool disposing)
        {
            // Nothing is released when finalizing; each handle handles its own cleanup.
            if (disposing)
            {
                try
                {
                    // Teardown runs before either handle is disposed. The finally chain guarantees
                    // both disposals even if it throws.
                    this.disposing_call_Finalize();
                }
                finally
                {
                    // The observer goes first, then the model it watches.
                    try
                    {
                        m_spModelObserver.Dispose();
                    }
                    finally
                    {
                        m_spNativeModel.Dispose();
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
