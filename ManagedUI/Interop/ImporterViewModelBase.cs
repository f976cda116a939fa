/*
 * Base for view models that sit over a native importer. It holds a handle to the importer and one
 * to its observer, forwards PropertyChanged and ErrorsChanged to subscribers, and collects
 * callbacks that clear derived properties at teardown. Derived classes register those callbacks
 * with RegisterCommandDestroyer and RegisterImporterPropertyDestroyer. Dispose() later calls each
 * of them with null, resets the native model, then disposes the observer handle and then the
 * native model handle.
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
public partial class ImporterViewModelBase : global::System.ComponentModel.INotifyPropertyChanged, global::System.ComponentModel.INotifyDataErrorInfo, IDisposable
{
    private PropertyChangedEventHandler? m_PropertyChanged;

    private EventHandler<DataErrorsChangedEventArgs>? m_ErrorsChanged;

    protected readonly global::NativeToolImporterHandle m_spNativeModel;

    private readonly global::NativeImporterObserverHandle m_spModelObserverImpl;

    private bool m_IsDisposed;

    private Action<ICommand>? m_CommandDestroyer;

    private readonly List<Delegate> m_PropertyDestroyers;

    /// <summary>
    /// The synchronized accessors lock on this instance, so concurrent subscribe and unsubscribe
    /// calls cannot lose a handler while the delegate chain is rebuilt.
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

    public void RaiseErrorsChanged(string propertyName)
    {
        raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }

    public unsafe IToolImporter* RawNativeModel { get { return m_spNativeModel.GetImporter(); } }

    /// <summary>
    /// Derived state is cleared before native teardown. Each registered command setter and property
    /// setter is called with null, so properties drop their values while the native model still
    /// exists, and only then is the native model reset.
    /// </summary>
    private void ReleaseManagedResources()
    {
        object?[] array;
        Action<ICommand>? commandDestroyer = m_CommandDestroyer;
        if (commandDestroyer != null) {
            commandDestroyer.Invoke(null);
            m_CommandDestroyer = null;
        }

        // Each destroyer gets a single null argument. A setter that registers itself only for
        // non-null values adds nothing to the list during this loop, which matters because
        // changing a List while enumerating it throws InvalidOperationException.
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

    protected void RegisterImporterPropertyDestroyer(Action<ImporterPropertyHolder> setter)
    {
        m_PropertyDestroyers.Add(setter);
        GC.KeepAlive(this);
    }

    protected void RegisterCommandDestroyer(Action<ICommand> setter)
    {
        m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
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
}
