/*
 * Turns a native editable thread form into a bindable view model. The constructor wraps the
 * pointer in a ThreadFormNativeHandle and registers the virtual RaisePropertyChanged with the
 * host's observer, so each host change arrives as PropertyChanged with the property's name. The
 * error and validity flags are fetched from the host on each read. Subclasses add teardown steps
 * through RegisterPropertyDestroyer. Dispose(true) runs those steps, resets the native handle,
 * then disposes the observer handle and finally the native handle.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using static Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ThreadFormViewModelBase:IViewModelBase, IDisposable
    {
        public static string IsInvalidPropertyName;

        public static string ErrorSeverity;

        public static string WarningSeverity;

        public static string InformationSeverity;

        private PropertyChangedEventHandler m_PropertyChangedHandler;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;

        protected readonly ThreadFormNativeHandle m_spNativeModel;
        protected unsafe IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        private readonly ModelObserverHandle2 m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized takes a lock on this instance for each add or remove, so concurrent
            // subscriptions cannot overwrite one another's combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChangedHandler=(PropertyChangedEventHandler)Delegate.Combine(m_PropertyChangedHandler, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChangedHandler=(PropertyChangedEventHandler)Delegate.Remove(m_PropertyChangedHandler, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
        {
            // Taking a local copy keeps the call from failing if the last handler is removed on
            // another thread after the null check.
            PropertyChangedEventHandler propertyChangedEventHandler=this.m_PropertyChangedHandler;
            if (propertyChangedEventHandler != null)
            {
                propertyChangedEventHandler.Invoke(value0, value1);
            }
        }

        
        /// <summary>
        /// This method is the observer's callback and is virtual, so subclasses that override it
        /// also see every host notification.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public unsafe virtual bool HasErrors
        {
            // This value is not cached: each get asks the host for its current HasErrors through
            // RawNativeModel.
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
        }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ErrorsChangedHandler=(EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChangedHandler, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ErrorsChangedHandler=(EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChangedHandler, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
        {
            EventHandler<DataErrorsChangedEventArgs> eventHandler=this.m_ErrorsChangedHandler;
            if (eventHandler != null)
            {
                eventHandler.Invoke(value0, value1);
            }
        }

        
        public void RaiseErrorsChanged(string propertyName)
        {
            // Raised only when code calls this method. The observer registered in the constructor
            // reports through RaisePropertyChanged, not through this method.
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public unsafe bool IsInvalid
        {
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
        }

        [Browsable(false)]
        public unsafe IEditableThreadForm* RawNativeModel
        {
            get
            {
                // The pointer comes from the handle each time, not from the constructor argument.
                IEditableThreadForm* ptr=m_spNativeModel.GetThreadForm();
                GC.KeepAlive(this);
                return ptr;
            }
        }

        /// <summary>
        /// Holds the native thread form and observes it: each change of a host value is raised
        /// under its name.
        /// </summary>
        protected unsafe ThreadFormViewModelBase(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableThreadForm* model)
        {
            m_spNativeModel = new global::ThreadFormNativeHandle(model);
            m_spModelObserver = new global::ModelObserverHandle2(global::Module1.Observe<global::System.IntPtr>(model, RaisePropertyChanged));
            // m_pModelProxy holds the model's address reinterpreted as the proxy type. Dispose
            // neither clears it nor releases anything through it.
            m_pModelProxy = (global::IObservableModelProxy*)model;
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native thread form.
        /// </summary>
        private void OnDispose()
        {
            // The field is cleared before invoking, so the destroyers taken here run at most once,
            // even if OnDispose is reached again.
            Action propertyDestroyer = m_PropertyDestroyer;
            m_PropertyDestroyer = null;
            propertyDestroyer?.Invoke();
            // Reset follows the destroyers, so they run while the native thread form is still
            // held.
            m_spNativeModel.reset();
            m_IsDisposed = true;
        }

        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            // LastIndexOf compares delegates by target and method, so each instance method is
            // added once. Two calls with DestroyEnterKeyCommandProperty from one editor leave a
            // single entry.
            if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
            {
                m_PropertyDestroyer=(Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
            }
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Nested finally blocks ensure the observer and native handles are disposed even
                // when OnDispose throws. With disposing false, nothing is released.
                try
                {
                    OnDispose();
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
            GC.KeepAlive(this);
        }
    }
}
