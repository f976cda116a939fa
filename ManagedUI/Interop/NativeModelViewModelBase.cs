/*
 * Base for view models over a native insert reference. The constructor wraps the model in an
 * InsertReferenceHandle, subscribes RaisePropertyChanged through a native observer, and keeps the
 * same pointer as a proxy. Subclasses register destroyer actions for their properties.
 * Dispose(true) runs those destroyers in registration order and resets the model handle, then
 * disposes the observer handle and the model handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;

namespace ManagedUI.Interop;

[TypeConverter(typeof(ExpandableObjectConverter))]
public partial class NativeModelViewModelBase : IViewModelBase, IDisposable
{
    public static string IsInvalidPropertyName;

    public static string ErrorSeverity;

    public static string WarningSeverity;

    public static string InformationSeverity;

    private PropertyChangedEventHandler m_PropertyChangedHandler;

    private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;

    protected readonly InsertReferenceHandle m_spNativeModel;

    protected unsafe IObservableModelProxy* m_pModelProxy;

    protected bool m_InPropertyDestroyer;

    private readonly ObserverHandle m_spModelObserver;

    private bool m_IsDisposed;

    /// <summary>
    /// Multicast chain built by RegisterPropertyDestroyer; OnDisposing invokes it once and clears
    /// it.
    /// </summary>
    private Action m_PropertyDestroyer;

    /// <summary>
    /// Holds the native model and observes it: each change of a host value is raised under its
    /// name.
    /// </summary>
    protected unsafe NativeModelViewModelBase(IInsertReference* model)
    {
        m_spNativeModel = new InsertReferenceHandle(model);
        m_spModelObserver = new ObserverHandle(Module1.Observe<IntPtr>(model, RaisePropertyChanged));
        // Same address as model, read as an IObservableModelProxy.
        m_pModelProxy = (IObservableModelProxy*)model;
    }

    /// <summary>
    /// Releases every registered property, then lets go of the native model.
    /// </summary>
    private void OnDisposing()
    {
        Action propertyDestroyer = m_PropertyDestroyer;
        // The field is cleared before the call, so a second OnDisposing runs no destroyer twice;
        // the destroyers run in the order they were registered.
        m_PropertyDestroyer = null;
        propertyDestroyer?.Invoke();
        m_spNativeModel.reset();
        m_IsDisposed = true;
    }

    public virtual event PropertyChangedEventHandler PropertyChanged
    {
        // Synchronized on this instance, so concurrent add and remove calls cannot lose a handler
        // while the chain is rebuilt.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine((Delegate)(m_PropertyChangedHandler), (Delegate)(value));
            GC.KeepAlive(this);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove((Delegate)(m_PropertyChangedHandler), (Delegate)(value));
            GC.KeepAlive(this);
        }
    }

    [SpecialName]
    protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        // Copied to a local so that a remove on another thread, between the null check and the
        // call, cannot leave a null delegate to invoke.
        PropertyChangedEventHandler propertyChangedEventHandler = m_PropertyChangedHandler;
        if (propertyChangedEventHandler != null)
        {
            propertyChangedEventHandler(sender, args);
        }
    }

    public virtual void RaisePropertyChanged(string propertyName)
    {
        raise_PropertyChanged((object)this, new PropertyChangedEventArgs(propertyName));
    }

    public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine((Delegate)(m_ErrorsChangedHandler), (Delegate)(value));
            GC.KeepAlive(this);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove((Delegate)(m_ErrorsChangedHandler), (Delegate)(value));
            GC.KeepAlive(this);
        }
    }

    [SpecialName]
    protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs args)
    {
        EventHandler<DataErrorsChangedEventArgs> eventHandler = m_ErrorsChangedHandler;
        if (eventHandler != null)
        {
            eventHandler(sender, args);
        }
    }

    public void RaiseErrorsChanged(string propertyName)
    {
        raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }

    [Browsable(false)]
    public unsafe IInsertReference* RawNativeModel
    {
        get
        {
            // Reads the pointer through the handle's getter; after reset, the result depends on
            // what Module1.Reset leaves in the block.
            IInsertReference* result = m_spNativeModel.GetInsertReference();
            GC.KeepAlive(this);
            return result;
        }
    }

    protected void RegisterPropertyDestroyer(Action destroyer)
    {
        // Delegates compare equal when their target and method match, so registering
        // DestroyNameProperty twice on the same object adds it once; a null chain skips the
        // search.
        if (m_PropertyDestroyer == null || System.Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
        {
            Action action = m_PropertyDestroyer;
            m_PropertyDestroyer = (Action)Delegate.Combine((Delegate)(action), (Delegate)(destroyer));
        }
        GC.KeepAlive(this);
    }

    protected unsafe void InitializeCollection(ref InsertDefinitionReferenceCollection field, IInsertDefinitionReferenceCollection* collection)
    {
        // Assigns through ref so that the subclass's own field holds the new collection; the host
        // pointer is reinterpreted as NativeStub54*.
        field = new InsertDefinitionReferenceCollection((NativeStub54*)collection);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // With disposing false, nothing is released here.
        if (disposing)
        {
            try
            {
                OnDisposing();
                return;
            }
            finally
            {
                // The observer handle is disposed before the model handle, each in its own
                // finally, so a throw in OnDisposing or in the observer's Dispose still releases
                // the model.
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
