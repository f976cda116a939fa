using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;

namespace ManagedUI.Interop
{
    /// <summary>
    /// Base view-model bound to a native designer parameters model.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public unsafe partial class DesignerParametersModelBase : IViewModelBase, IDisposable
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
        /// Same lifetime pattern as the other interop bases: an observer handle plus a native-model
        /// handle, both released on Dispose(true).
        /// </summary>
        private PropertyChangedEventHandler m_PropertyChanged;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
        protected readonly global::DesignerParametersHandle m_spNativeModel;
        protected global::IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        private readonly global::DesignerParametersObserverHandle m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        /// <summary>
        /// Holds the native model and observes it: each change of a host value is raised under
        /// its name.
        /// </summary>
        protected DesignerParametersModelBase(global::IDesignerParameters* model)
        {
            m_spNativeModel = new global::DesignerParametersHandle(model);
            m_spModelObserver = new global::DesignerParametersObserverHandle(global::Module1.Observe<IntPtr>(model, RaisePropertyChanged));
            m_pModelProxy = (global::IObservableModelProxy*)model;
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native model.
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
        /// Accessors lock on the instance so concurrent subscriptions are not lost.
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
            // Snapshot of the handler list taken before invoking.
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
        public global::IDesignerParameters* RawNativeModel
        {
            get
            {
                // The returned pointer is only meaningful while the handle is undisposed.
                return m_spNativeModel.GetModelPointer();
            }
        }

        /// <summary>
        /// Registers a method that releases a property when this viewmodel is destroyed. A method is registered only once.
        /// </summary>
        /// <param name="destroyer">The method to register.</param>
        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            // Registration is idempotent per target-and-method pair, so each property is destroyed
            // once.
            if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
            {
                m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
            }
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
            // The finalizer path does nothing here.
            if (disposing)
            {
                try
                {
                    // Runs before the handles are released; the nested finally blocks still
                    // dispose the observer and then the model if it throws.
                    this.disposing_call_Finalize();
                }
                finally
                {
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
