/*
 * Base for view models over a native result message. The constructor wraps the message in a
 * ResultMessageHandle, routes host changes to RaisePropertyChanged through a
 * ResultMessageObserverHandle, and keeps the same pointer as a proxy. Dispose(true) invokes any
 * destroyer chain once and resets the message handle, then disposes the observer handle and the
 * message handle in that order.
 */
using System;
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
public partial class NativeResultMessageViewModelBase : IViewModelBase, IDisposable
{
    public static string IsInvalidPropertyName;

    public static string ErrorSeverity;

    public static string WarningSeverity;

    public static string InformationSeverity;

    private PropertyChangedEventHandler m_PropertyChangedHandler;

    private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;

    protected readonly ResultMessageHandle m_spNativeModel;

    protected unsafe IObservableModelProxy* m_pModelProxy;

    protected bool m_InPropertyDestroyer;

    private readonly ResultMessageObserverHandle m_spModelObserver;

    private bool m_IsDisposed;

    /// <summary>
    /// Invoked and cleared by OnDisposing; the null-conditional call skips a null chain.
    /// </summary>
    private Action m_PropertyDestroyer;

    public virtual event PropertyChangedEventHandler PropertyChanged
    {
        // Synchronized on the instance, so concurrent subscribers cannot overwrite each other's
        // combined chain.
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
        // Read once into a local so that a concurrent unsubscribe, between the check and the call,
        // cannot make the call hit null.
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
        // Uses the same local-copy pattern as PropertyChanged; with no subscriber, nothing is
        // raised.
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

    /// <summary>
    /// Holds the native message and observes it: each change of a host value is raised under its
    /// name.
    /// </summary>
    protected unsafe NativeResultMessageViewModelBase(IResultMessage* model)
    {
        m_spNativeModel = new ResultMessageHandle(model);
        m_spModelObserver = new ResultMessageObserverHandle(Module1.Observe<IntPtr>(model, RaisePropertyChanged));
        // The message pointer is reinterpreted as a proxy at the same address.
        m_pModelProxy = (IObservableModelProxy*)model;
    }

    /// <summary>
    /// Releases every registered property, then lets go of the native message.
    /// </summary>
    private void OnDisposing()
    {
        Action propertyDestroyer = m_PropertyDestroyer;
        // Cleared before the call, so a repeat OnDisposing finds null and invokes nothing again.
        m_PropertyDestroyer = null;
        propertyDestroyer?.Invoke();
        // The handle is reset here but is only freed later, by m_spNativeModel.Dispose in
        // Dispose(bool).
        m_spNativeModel.reset();
        m_IsDisposed = true;
    }

    [Browsable(false)]
    public unsafe IResultMessage* RawNativeModel
    {
        get
        {
            // Reads the message pointer from the first slot of the handle's block.
            IResultMessage* result = m_spNativeModel.get();
            GC.KeepAlive(this);
            return result;
        }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Dispose(false) releases nothing in this class.
        if (disposing)
        {
            try
            {
                OnDisposing();
                return;
            }
            finally
            {
                // The nested finally blocks dispose the observer handle and then the message
                // handle even when OnDisposing or the observer's Dispose throws.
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
        // Dispose(true) runs the full teardown; SuppressFinalize then keeps the runtime from
        // finalizing this object.
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
