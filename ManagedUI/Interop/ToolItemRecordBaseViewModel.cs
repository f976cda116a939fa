using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace ManagedUI.Interop
{
    /// <summary>
    /// Base view model that wraps a native tool item record.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public unsafe partial class ToolItemRecordBaseViewModel : IViewModelBase, IDisposable
    {
        public static string IsInvalidPropertyName;
        public static string ErrorSeverity;
        public static string WarningSeverity;
        public static string InformationSeverity;

        private PropertyChangedEventHandler m_PropertyChanged;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

        protected readonly NativeToolItemRecordHandle m_spNativeModel;
        protected IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        private readonly NativeToolItemObserverHandle m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized accessors lock on the instance, so concurrent subscribe and unsubscribe
            // calls do not overwrite each other.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value); }
        }

        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The local copy guards against a concurrent unsubscribe between the null check and
            // the invocation.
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
        /// Holds the native record and observes it: each change of a host value is raised under its
        /// name.
        /// </summary>
        protected ToolItemRecordBaseViewModel(IToolItemRecord* model)
        {
            m_spNativeModel = new NativeToolItemRecordHandle(model);
            m_spModelObserver = new NativeToolItemObserverHandle(Module1.Observe<IntPtr>(model, RaisePropertyChanged));
            m_pModelProxy = (IObservableModelProxy*)model;
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native record.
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
        /// Gets the native tool item record wrapped by this view model.
        /// </summary>
        [Browsable(false)]
        public IToolItemRecord* RawNativeModel
        {
            get { return m_spNativeModel.GetToolItemPointer(); }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Same order as the manager base: model, observer, then native record handle, with
            // nested finally blocks so each is released even if an earlier step throws.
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

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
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
        /// Duplicate registrations of the same delegate are ignored, so each destroyer runs once
        /// per invocation.
        /// </summary>
        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
            {
                m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
            }
        }

        /// <summary>
        /// The previous collection in the field is overwritten, not disposed.
        /// </summary>
        protected void AssignResultMessages(ref ResultMessageCollection field, IResultMessageCollection* collection)
        {
            field = new ResultMessageCollection((NativeStub56*)collection);
        }
    }
}
