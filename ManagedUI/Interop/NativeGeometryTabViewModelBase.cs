/*
 * Base view model over a host geometry tab. It keeps the tab in a NativeGeometryTabHandle and
 * observes the tab, so each host change is raised as PropertyChanged. It reads HasErrors and
 * IsInvalid from the host by name, and collects the destroyers that subclasses register for their
 * child properties. Dispose runs the destroyers, resets the tab slot, disposes the model observer,
 * and then disposes the tab handle. Each later step sits in a finally, so a throw does not skip
 * it.
 */
#pragma warning disable 1591

namespace ManagedUI.Interop
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class NativeGeometryTabViewModelBase : IViewModelBase, IDisposable
    {
        public static string IsInvalidPropertyName;
        public static string ErrorSeverity;
        public static string WarningSeverity;
        public static string InformationSeverity;

        private PropertyChangedEventHandler m_PropertyChangedHandlers;
        private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandlers;
        protected readonly NativeGeometryTabHandle m_spNativeModel;
        protected unsafe global::IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        private readonly NativeModelObserverHandle m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so concurrent add and remove calls cannot lose
            // a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChangedHandlers = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChangedHandlers, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChangedHandlers = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChangedHandlers, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copied to a local so that a handler removed on another thread between the check and
            // the call cannot lead to a null call.
            PropertyChangedEventHandler handler = m_PropertyChangedHandlers;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Also the callback the model observer calls with a host property name.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public unsafe virtual bool HasErrors
        {
            // Read from the host on every access; no value is kept here.
            get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
        }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ErrorsChangedHandlers = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChangedHandlers, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ErrorsChangedHandlers = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChangedHandlers, value);
                GC.KeepAlive(this);
            }
        }

        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChangedHandlers;
            if (handler != null)
                handler(sender, e);
        }

        public unsafe bool IsInvalid
        {
            get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
        }

        [Browsable(false)]
        public unsafe global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab* RawNativeModel
        {
            get
            {
                // Whatever pointer is currently in the handle's slot.
                global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab* model = m_spNativeModel.@get();
                GC.KeepAlive(this);
                return model;
            }
        }

        /// <summary>
        /// Holds the native geometry tab and observes it: each change of a host value is raised under
        /// its name.
        /// </summary>
        protected unsafe NativeGeometryTabViewModelBase(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab* model)
        {
            m_spNativeModel = new NativeGeometryTabHandle(model);
            // RaisePropertyChanged is handed to the observer, so host changes reach subscribers
            // under the host's property names.
            m_spModelObserver = new NativeModelObserverHandle(Module1.Observe<IntPtr>(model, RaisePropertyChanged));
            // The same address as model, cast to IObservableModelProxy*.
            m_pModelProxy = (global::IObservableModelProxy*)model;
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native geometry tab.
        /// </summary>
        private void ReleaseNativeModel()
        {
            // The destroyers are taken and cleared before being invoked, so a path that comes back
            // here finds nothing to run. The multicast call runs them in registration order and
            // stops at the first that throws.
            Action propertyDestroyer = m_PropertyDestroyer;
            m_PropertyDestroyer = null;
            propertyDestroyer?.Invoke();
            m_spNativeModel.reset();
            m_IsDisposed = true;
        }

        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            // Array.LastIndexOf uses delegate equality (same method and target), so registering
            // one instance's destroyer twice adds it once. The first registration finds the field
            // null and is always added.
            if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
            {
                m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
            }
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // With disposing false nothing happens here; the handles free their own blocks from
            // their finalizers.
            if (disposing)
            {
                try
                {
                    ReleaseNativeModel();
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
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        protected unsafe void SetSegmentCollection(ref global::ManagedUI.Interop.SegmentCollection @field, global::Cnc.Tool.Applets.Observable.ISegmentCollection* collection)
        {
            // Wraps collection, cast to NativeStub50*, in a new SegmentCollection and stores it in
            // the field passed by reference.
            @field = new global::ManagedUI.Interop.SegmentCollection((global::NativeStub50*)collection);
        }
    }
}

#pragma warning restore 1591
