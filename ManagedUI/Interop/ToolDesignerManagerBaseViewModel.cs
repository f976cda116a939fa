using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace ManagedUI.Interop
{
    /// <summary>
    /// Base view model that wraps a native tool designer manager model.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public unsafe partial class ToolDesignerManagerBaseViewModel : IViewModelBase, IDisposable
    {
        /// <summary>
        /// These static names are shared across all instances of this type.
        /// </summary>
        public static string IsInvalidPropertyName;
        public static string ErrorSeverity;
        public static string WarningSeverity;
        public static string InformationSeverity;

        private PropertyChangedEventHandler m_PropertyChanged;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

        protected readonly NativeModelHandle3 m_spNativeModel;
        protected IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        private readonly NativeModelObserverHandle2 m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        /// <summary>
        /// Holds the native model and observes it: each change of a host value is raised under its
        /// name.
        /// </summary>
        protected ToolDesignerManagerBaseViewModel(IToolDesignerManager* model)
        {
            m_spNativeModel = new NativeModelHandle3(model);
            m_spModelObserver = new NativeModelObserverHandle2(Module1.Observe<IntPtr>(model, RaisePropertyChanged));
            m_pModelProxy = (IObservableModelProxy*)model;
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native model.
        /// </summary>
        private void DisposeModel()
        {
            Action propertyDestroyer = m_PropertyDestroyer;
            m_PropertyDestroyer = null;
            propertyDestroyer?.Invoke();
            m_spNativeModel.reset();
            m_IsDisposed = true;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized accessors lock on the instance, so handlers can be added and removed
            // from several threads without losing a combine.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value); }
        }

        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The delegate is copied to a local so a handler removed on another thread cannot null
            // it between the check and the call.
            PropertyChangedEventHandler handler = m_PropertyChanged;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event for the given property.
        /// </summary>
        /// <param name="propertyName">Name of the changed property.</param>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Occurs when the validation errors of a property change.
        /// </summary>
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChanged, value); }
        }

        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChanged;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Raises the <see cref="ErrorsChanged"/> event for the given property.
        /// </summary>
        /// <param name="propertyName">Name of the property whose errors changed.</param>
        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gets the native model wrapped by this view model.
        /// </summary>
        [Browsable(false)]
        public IToolDesignerManager* RawNativeModel
        {
            get { return m_spNativeModel.GetModelPointer(); }
        }

        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            // A destroyer is added only once. Registering the same delegate again is ignored, so
            // each destroyer runs once per invocation.
            if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
            {
                m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
            }
        }

        /// <summary>
        /// Replaces the field with a new wrapper without disposing the previous collection; the
        /// caller must destroy the old one first.
        /// </summary>
        protected void AssignTreeItemReferences(ref ToolAssemblyTreeItemCollection field, IToolAssemblyTreeItemReferenceCollection* collection)
        {
            field = new ToolAssemblyTreeItemCollection((NativeHandleM*)collection);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Teardown order is model, then observer, then native model handle. Nested finally
            // blocks make sure the native handle is disposed even if an earlier step throws. A
            // finalizer call with disposing false does nothing here.
            if (disposing)
            {
                try
                {
                    DisposeModel();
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

        /// <summary>
        /// SuppressFinalize comes after Dispose(true), so the finalizer still runs if disposal
        /// throws.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
