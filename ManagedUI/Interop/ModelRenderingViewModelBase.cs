/*
 * Wraps a native model rendering as a bindable view model. The constructor stores the pointer in a
 * RenderingModelHandle and registers RaisePropertyChanged as the host's change callback, so host
 * changes reach PropertyChanged subscribers by name. HasErrors and IsInvalid are read from the
 * host on every get and are not cached. Derived editors register destroyer actions, which
 * OnDispose runs once before resetting the model handle. Dispose(true) then disposes the observer
 * handle and then the model handle.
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
    public partial class ModelRenderingViewModelBase:IViewModelBase, IDisposable
    {
        public static string IsInvalidPropertyName;

        public static string ErrorSeverity;

        public static string WarningSeverity;

        public static string InformationSeverity;

        private PropertyChangedEventHandler m_PropertyChangedHandler;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;

        protected readonly RenderingModelHandle m_spNativeModel;
        protected unsafe IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        private readonly RenderingObserverHandle m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so concurrent add and remove calls cannot lose
            // a handler while the delegate is being recombined.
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
            // The field is copied first, so a handler removed on another thread between the null
            // check and the call cannot make the call throw.
            PropertyChangedEventHandler propertyChangedEventHandler=this.m_PropertyChangedHandler;
            if (propertyChangedEventHandler != null)
            {
                propertyChangedEventHandler.Invoke(value0, value1);
            }
        }

        
        /// <summary>
        /// This method is virtual and is passed to the native observer in the constructor, so an
        /// override also receives every host change.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public unsafe virtual bool HasErrors
        {
            // Each read asks the host, through the current RawNativeModel, for the value named
            // HasErrors, so a change the host makes shows on the next get.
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
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public unsafe bool IsInvalid
        {
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
        }

        [Browsable(false)]
        public unsafe IEditableModelRendering* RawNativeModel
        {
            get
            {
                // Each access goes through m_spNativeModel rather than the constructor argument,
                // so it follows the handle's state after reset.
                IEditableModelRendering* ptr=m_spNativeModel.GetRenderingModel();
                GC.KeepAlive(this);
                return ptr;
            }
        }

        /// <summary>
        /// Holds the native model rendering and observes it: each change of a host value is raised
        /// under its name.
        /// </summary>
        protected unsafe ModelRenderingViewModelBase(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableModelRendering* model)
        {
            m_spNativeModel = new global::RenderingModelHandle(model);
            m_spModelObserver = new global::RenderingObserverHandle(global::Module1.Observe<global::System.IntPtr>(model, RaisePropertyChanged));
            // m_pModelProxy is the same address as model, cast to the proxy type. Neither handle
            // owns it, and dispose does not clear it.
            m_pModelProxy = (global::IObservableModelProxy*)model;
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native model rendering.
        /// </summary>
        private void OnDispose()
        {
            // The chain is taken and the field cleared before invoking, so a second OnDispose does
            // not rerun the destroyers already taken.
            Action propertyDestroyer = m_PropertyDestroyer;
            m_PropertyDestroyer = null;
            propertyDestroyer?.Invoke();
            // Destroyers run before the model is reset, so they can still raise PropertyChanged
            // while the native model is held.
            m_spNativeModel.reset();
            m_IsDisposed = true;
        }

        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            // Delegate equality compares target and method, so registering the same instance
            // method twice leaves one entry. For example, a second call with
            // DestroyEnterKeyCommandProperty from the same editor adds nothing.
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
                // Each step sits in a finally, so if OnDispose throws, the observer and model
                // handles are still disposed, with the model handle last. With disposing false,
                // nothing is released here.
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
