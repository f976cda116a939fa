/*
 * Base for view models over a native save-to-library manager. It holds the manager in a
 * SaveToLibraryManagerHandle and the observer in a SaveToLibraryObserverHandle, raises
 * PropertyChanged and ErrorsChanged through locked handler chains, and lets subclasses register
 * destroyer actions. Dispose(true) runs OnDisposing, then disposes the observer handle and the
 * manager handle in that order.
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
public partial class NativeSaveToLibraryViewModelBase : IViewModelBase, IDisposable
{
    public static string IsInvalidPropertyName;

    public static string ErrorSeverity;

    public static string WarningSeverity;

    public static string InformationSeverity;

    private PropertyChangedEventHandler m_PropertyChangedHandler;

    private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;

    protected readonly SaveToLibraryManagerHandle m_spNativeModel;

    protected unsafe IObservableModelProxy* m_pModelProxy;

    protected bool m_InPropertyDestroyer;

    private readonly SaveToLibraryObserverHandle m_spModelObserver;

    private bool m_IsDisposed;

    /// <summary>
    /// Built by RegisterPropertyDestroyer, with one entry per distinct delegate.
    /// </summary>
    private Action m_PropertyDestroyer;

    public virtual event PropertyChangedEventHandler PropertyChanged
    {
        // The synchronized accessors lock this instance, so concurrent adds and removes each see
        // the other's result.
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
        // The local copy guards against the field going null between the check and the call.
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
        // Uses the same local-copy guard as PropertyChanged.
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
    public unsafe ISaveToLibraryManager* RawNativeModel
    {
        get
        {
            // Returns the manager pointer stored in the first slot of the handle's block.
            ISaveToLibraryManager* result = m_spNativeModel.GetSaveToLibraryManager();
            GC.KeepAlive(this);
            return result;
        }
    }

    protected void RegisterPropertyDestroyer(Action destroyer)
    {
        // Delegate equality is by target and method, so a second registration of the same method
        // on the same object is skipped; LastIndexOf returns -1 only when no entry matches.
        if (m_PropertyDestroyer == null || System.Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
        {
            Action action = m_PropertyDestroyer;
            // Combine appends, so the destroyers later run in registration order.
            m_PropertyDestroyer = (Action)Delegate.Combine((Delegate)(action), (Delegate)(destroyer));
        }
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // With disposing false, neither handle is touched.
        if (disposing)
        {
            try
            {
                OnDisposing();
                return;
            }
            finally
            {
                // Each Dispose sits in its own finally, so the manager handle is still disposed if
                // OnDisposing or the observer's Dispose throws; the return inside the try does not
                // skip them.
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
        // GC.KeepAlive holds this object reachable until after SuppressFinalize.
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
