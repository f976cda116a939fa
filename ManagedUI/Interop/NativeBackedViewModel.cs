/*
 * Exposes a native model to data binding: the constructor wraps the raw pointer in an owning
 * handle, passes RaisePropertyChanged to Module1.Observe as the observer callback, and keeps a
 * second typed view of the same address. Derived view models add their own properties through
 * RegisterPropertyDestroyer, which builds one multicast chain. Explicit disposal runs that chain
 * first, while the model is still held, then resets the model handle, disposes the observer and
 * finally disposes the model handle, each later step guarded by finally so that an earlier throw
 * does not skip it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
    //--------------------------------------------------------------------------
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
    public partial class NativeBackedViewModel: IViewModelBase, IDisposable
    {
        public static string IsInvalidPropertyName;
        public static string ErrorSeverity;
        public static string WarningSeverity;
        public static string InformationSeverity;

        public virtual event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the delegate to a local before the null test, so a handler removed on another
        /// thread between the test and the call cannot leave a null to invoke; with no subscribers
        /// nothing happens.
        /// </summary>
        [SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        /// <summary>
        /// Always reports this object as the sender; the same method is the callback handed to
        /// Module1.Observe in the constructor.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));    
        }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        [SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = this.ErrorsChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        public void RaiseErrorsChanged(string propertyName)
        {
            this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
        //----------------------------------------------------------------------
        [Browsable(false)]
        unsafe public IInsertDefinitionReference* RawNativeModel
        {
            // Reads the pointer held by the model handle; GC.KeepAlive keeps this object reachable
            // until the read has finished.
            get
            {
                IInsertDefinitionReference* rt = m_spNativeModel.GetModel();
                GC.KeepAlive(this);
                return rt;
            }
        }

        protected readonly InsertDefinitionReferenceHandle m_spNativeModel;
        protected unsafe IObservableModelProxy* m_pModelProxy;

        protected bool m_InPropertyDestroyer = false;

        private readonly global::NativeModelObserverHandle m_spModelObserver;

        private bool m_IsDisposed = false;

        private Action m_PropertyDestroyer;
        //----------------------------------------------------------------------

        /// <summary>
        /// Holds the native model and observes it: each change of a host value is raised under
        /// its name.
        /// </summary>
        protected unsafe NativeBackedViewModel(IInsertDefinitionReference* model)
        {
            m_spNativeModel = new InsertDefinitionReferenceHandle(model);
            m_spModelObserver = new global::NativeModelObserverHandle(Module1.Observe<IntPtr>(model, RaisePropertyChanged));
            // The same address under a second interface type; no separate handle is created for
            // it.
            m_pModelProxy = (IObservableModelProxy*)model;
            InitializeLate();
        }

        private void InitializeLate()
        {
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native model.
        /// </summary>
        private void DisposeMembers()
        {
            // The field is cleared before invoking, so a destroyer that reaches DisposeMembers
            // again finds null and the chain runs once. Destroyers run in registration order; if
            // one throws, the rest of the chain, the reset and the flag are skipped, though
            // Dispose still disposes the observer and the handle.
            Action propertyDestroyer = m_PropertyDestroyer;
            m_PropertyDestroyer = null;
            propertyDestroyer?.Invoke();
            m_spNativeModel.reset();
            m_IsDisposed = true;
        }

        /// <summary>
        /// Skips a destroyer already in the chain: delegates compare equal when target and method
        /// match, so registering A, B and then A again leaves the chain as A, B. A null chain takes
        /// the destroyer as its first entry.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalize", Justification = "Helper method in generated code")]
        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
            {
                m_PropertyDestroyer = (Action)(Delegate.Combine(m_PropertyDestroyer, destroyer));
            }
        }

        [HandleProcessCorruptedStateExceptions]
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalize", Justification = "Virtual method in generated code")]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the explicit path releases anything; with disposing false this method does
            // nothing. The nesting fixes the order members, observer, model handle, and each
            // finally runs even when the step before it throws.
            if (disposing)
            {
                try
                {
                    DisposeMembers();
                }
                finally
                {
                    try
                    {
                        m_spModelObserver.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_spNativeModel.Dispose();
                        }
                        finally
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The virtual overload does the work, so derived overrides take part; GC.SuppressFinalize
        /// then tells the runtime not to finalize this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
