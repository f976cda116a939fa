using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;

namespace ManagedUI.Interop
{
    /// <summary>
    /// Base view-model bound to a native common threading parameters model.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public unsafe partial class CommonThreadingParametersModelBase : IViewModelBase, IDisposable
    {
        #region [For internal use only] IsInvalidPropertyName
        /// <summary>
        /// The name of the Validation Error Property which the error object is attached to.
        /// </summary>
        public static string IsInvalidPropertyName = @"[ManagedUI Interop Internal use]";
        #endregion

        #region [For internal use only] ErrorSeverity
        /// <summary>
        /// The severity of the error.
        /// </summary>
        public static string ErrorSeverity = "Error";
        #endregion

        #region [For internal use only] WarningSeverity
        /// <summary>
        /// The severity of the warning.
        /// </summary>
        public static string WarningSeverity = "Warning";
        #endregion

        #region [For internal use only] InformationSeverity
        /// <summary>
        /// The information of the error.
        /// </summary>
        public static string InformationSeverity = "Information";
        #endregion

        /// <summary>
        /// Event handlers are stored in explicit delegate fields so the accessors can combine and
        /// remove them under a lock.
        /// </summary>
        private PropertyChangedEventHandler m_PropertyChanged;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
        protected readonly global::CommonThreadingParametersHandle m_spNativeModel;
        protected global::IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        private readonly global::CommonThreadingObserverHandle m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on the instance, so concurrent add and remove calls do not lose
            // handlers.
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
            // Copying to a local avoids a race with a concurrent remove between the null check and
            // the call.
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
        public global::ICommonThreadingParameters* RawNativeModel
        {
            get
            {
                // Goes through the handle, so it fails once the handle is disposed. Callers must
                // not keep the raw pointer past Dispose.
                return m_spNativeModel.GetModelPointer();
            }
        }

        /// <summary>
        /// Registers a method that releases a property when this viewmodel is destroyed. A method is registered only once.
        /// </summary>
        /// <param name="destroyer">The method to register.</param>
        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            // Skips a destroyer that is already in the invocation list. Delegate equality compares
            // target and method, so the same method on the same instance counts once.
            if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
            {
                m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
            }
        }

        /// <summary>
        /// Holds the native counterpart of the data model and observes it: each change of a host value is
        /// raised under its name.
        /// </summary>
        protected CommonThreadingParametersModelBase(global::ManagedUI.Data.Model model)
        {
            global::ICommonThreadingParameters* native = global::NativeHost.Native.Wrap<global::ICommonThreadingParameters>(model.Native);
            m_spNativeModel = new global::CommonThreadingParametersHandle(native);
            m_spModelObserver = new global::CommonThreadingObserverHandle(global::Module1.Observe<IntPtr>(native, RaisePropertyChanged));
            m_pModelProxy = (global::IObservableModelProxy*)native;
        }

        /// <summary>
        /// Raises the change without going through the overridable <see cref="RaisePropertyChanged"/>.
        /// </summary>
        protected void RaisePropertyChangedPrivate(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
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
            // On the finalizer path nothing is released here; the handles run their own
            // finalization.
            if (disposing)
            {
                try
                {
                    // Runs first so teardown happens while the native handles are still valid. The
                    // nested finally blocks make sure both handles are disposed even if an earlier
                    // step throws.
                    this.disposing_call_Finalize();
                }
                finally
                {
                    // The observer is disposed before the native model so it stops watching before
                    // the model it observes is released.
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
            // SuppressFinalize only after a successful Dispose(true); if that throws, the
            // finalizer still runs.
            GC.SuppressFinalize(this);
        }
    }
}
