/*
 * Base for view models over a native tool item record. It wraps a record handle and a model
 * observer handle, raises PropertyChanged and ErrorsChanged, and stores setter callbacks.
 * Dispose() calls those callbacks with null before it resets the native record and disposes the
 * observer and record handles. SetResultMessages turns a native message collection pointer into a
 * ResultMessageCollection and hands it to a derived-class setter.
 */
using ManagedUI.Interop;

using Standard;

using System;

using System.Collections.Generic;

using System.ComponentModel;

using System.Runtime.CompilerServices;

using System.Runtime.ExceptionServices;


using System.Security;


using System.Windows;

using System.Windows.Input;

#nullable enable

namespace ManagedUI.Interop;

[TypeConverter(typeof(ExpandableObjectConverter))]
public partial class ViewModelBase : global::System.ComponentModel.INotifyPropertyChanged, global::System.ComponentModel.INotifyDataErrorInfo, IDisposable
{
    private PropertyChangedEventHandler? m_PropertyChanged;

    private EventHandler<DataErrorsChangedEventArgs>? m_ErrorsChanged;

    protected readonly global::NativeToolItemRecordHandle m_spNativeModel;

    private readonly global::NativeModelObserverHandle m_spModelObserverImpl;

    private bool m_IsDisposed;

    private Action<ICommand>? m_CommandDestroyer;

    private readonly List<Delegate> m_PropertyDestroyers;

    /// <summary>
    /// Adding and removing both lock on the instance, so the combined delegate stays consistent
    /// when handlers come and go on several threads. Removing a handler that was never added leaves
    /// the chain unchanged.
    /// </summary>
    public virtual event PropertyChangedEventHandler? PropertyChanged
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add {
            m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value);
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value);
            GC.KeepAlive(this);
        }
    }

    [SpecialName]
    protected virtual void raise_PropertyChanged(object? value0, PropertyChangedEventArgs value1)
    {
        m_PropertyChanged?.Invoke(value0, value1);
    }

    public virtual void RaisePropertyChanged(string propertyName)
    {
        raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    public virtual event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add {
            m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChanged, value);
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChanged, value);
            GC.KeepAlive(this);
        }
    }

    [SpecialName]
    protected virtual void raise_ErrorsChanged(object? value0, DataErrorsChangedEventArgs value1)
    {
        m_ErrorsChanged?.Invoke(value0, value1);
    }

    /// <summary>
    /// KeepAlive keeps this view model, and with it the handle field, reachable until the record
    /// pointer has been read.
    /// </summary>
    public unsafe IToolItemRecord* RawNativeModel
    {
        get {
            global::IToolItemRecord* result = m_spNativeModel.GetRecord();
            GC.KeepAlive(this);
            return result;
        }
    }

    private void ReleaseManagedResources()
    {
        object?[] array;
        Action<ICommand>? commandDestroyer = m_CommandDestroyer;
        if (commandDestroyer != null) {
            commandDestroyer.Invoke(null);
            m_CommandDestroyer = null;
        }

        // Destroyers run in registration order and each receives null. A setter that registers
        // only for non-null values does not add to the list during this loop, which would
        // otherwise throw.
        List<Delegate>.Enumerator enumerator = m_PropertyDestroyers.GetEnumerator();
        if (enumerator.MoveNext()) {
            do {
                enumerator.Current.DynamicInvoke(array = new object?[1] { null });
            } while (enumerator.MoveNext());
        }

        m_spNativeModel.reset();
        if (!m_IsDisposed) {
            m_IsDisposed = true;
        }
    }

    protected void RegisterPropertyDestroyer(Action<ResultMessageCollection> setter)
    {
        m_PropertyDestroyers.Add(setter);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
        if (disposing) {
            try {
                ReleaseManagedResources();
            } finally {
                try {
                    m_spModelObserverImpl.Dispose();
                } finally {
                    try {
                        m_spNativeModel.Dispose();
                    } finally {
                    }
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

    public void RaiseErrorsChanged(string propertyName)
    {
        raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }

    /// <summary>
    /// The native collection pointer is cast to the handle type that the ResultMessageCollection
    /// constructor takes, and the new wrapper goes to the setter. The setter then owns it; for
    /// example, the ResultMessages setter disposes the previous collection when it is replaced.
    /// </summary>
    protected unsafe void SetResultMessages(Action<ResultMessageCollection> setter, global::IResultMessageCollection* collection)
    {
        setter(new ResultMessageCollection((global::NativeHandleK*)collection));
        GC.KeepAlive(this);
    }
}
