/*
 * Base view model that wraps a native IHolderDesignerManager for data binding through
 * INotifyPropertyChanged and INotifyDataErrorInfo. The constructor stores the model in a
 * HolderDesignerModelHandle and gives RaisePropertyChanged to a native observer, so host
 * notifications surface as PropertyChanged events. Derived classes register destroyers for their
 * commands and child view models. Dispose(true) runs those destroyers and resets the model, then
 * disposes the observer handle and the model handle, in that order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Windows.Input;

namespace ManagedUI.Interop
{
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public partial class NativeBoundViewModel : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
  {
    private PropertyChangedEventHandler m_PropertyChanged;

    private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

    protected readonly global::HolderDesignerModelHandle m_spNativeModel;

    private readonly global::HolderDesignerObserverHandle m_spModelObserverImpl;

    private bool m_IsDisposed;

    /// <summary>
    /// Command setters chained into one multicast delegate; teardown calls them once with null.
    /// </summary>
    private Action<ICommand> m_CommandDestroyer;

    /// <summary>
    /// Holds setters of differing delegate types, so they are stored as Delegate and called through
    /// DynamicInvoke.
    /// </summary>
    private readonly System.Collections.Generic.List<Delegate> m_PropertyDestroyers;

    protected bool m_InPropertyDestroyer;

    /// <summary>
    /// Holds the native model and observes it: each change of a host value is raised under its
    /// name.
    /// </summary>
    protected unsafe NativeBoundViewModel(global::IHolderDesignerManager* model)
    {
      m_spNativeModel = new global::HolderDesignerModelHandle(model);
      // The observer is created after the model handle and calls RaisePropertyChanged on this
      // instance; Dispose releases the observer before the model.
      m_spModelObserverImpl = new global::HolderDesignerObserverHandle(global::Module1.Observe<NativeModelObserverTarget>(model, RaisePropertyChanged));
      m_PropertyDestroyers = new System.Collections.Generic.List<Delegate>();
    }

    private void DestroyNative()
    {
      // Calls every command setter in a single multicast call, then drops the delegate so a second
      // teardown does not call them again.
      Action<ICommand> commandDestroyer = m_CommandDestroyer;
      if (commandDestroyer != null)
      {
        commandDestroyer.Invoke(null);
        m_CommandDestroyer = null;
      }
      foreach (Delegate destroyer in m_PropertyDestroyers)
      {
        // The array holds a single null, so every setter, whatever its parameter type, receives
        // null as its new value.
        destroyer.DynamicInvoke(new object[] { null });
      }
      // Resets the held model only after every destroyer has run; the handle objects themselves
      // are disposed later in Dispose.
      m_spNativeModel.reset();
      if (!m_IsDisposed)
      {
        m_IsDisposed = true;
      }
    }

    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      // Synchronized locks on the instance, so concurrent Combine or Remove calls cannot overwrite
      // each other's result.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value);
        GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value);
        GC.KeepAlive(this);
      }
    }

    [SpecialName]
    protected virtual void raise_PropertyChanged(object A_0, PropertyChangedEventArgs A_1)
    {
      // Copying the delegate to a local means a handler removed between the null check and the
      // call cannot cause a null dereference.
      PropertyChangedEventHandler propertyChangedEvent = m_PropertyChanged;
      if (propertyChangedEvent != null)
      {
        propertyChangedEvent.Invoke(A_0, A_1);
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
        GC.KeepAlive(this);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChanged, value);
        GC.KeepAlive(this);
      }
    }

    [SpecialName]
    protected virtual void raise_ErrorsChanged(object A_0, DataErrorsChangedEventArgs A_1)
    {
      EventHandler<DataErrorsChangedEventArgs> errorsChangedEvent = m_ErrorsChanged;
      if (errorsChangedEvent != null)
      {
        errorsChangedEvent.Invoke(A_0, A_1);
      }
    }

    public void RaiseErrorsChanged(string propertyName)
    {
      raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }

    /// <summary>
    /// The host's verdict on the whole model; no errors are listed per property.
    /// </summary>
    public unsafe bool HasErrors
    {
      get
      {
        // Read by name through NativeHost on every access and never cached, so bindings see a new
        // value only after a matching notification is raised.
        return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors");
      }
    }

    public System.Collections.IEnumerable GetErrors(string propertyName)
    {
      return Array.Empty<object>();
    }

    public unsafe global::IHolderDesignerManager* RawNativeModel
    {
      get
      {
        global::IHolderDesignerManager* result = m_spNativeModel.GetNativeModel();
        GC.KeepAlive(this);
        return result;
      }
    }

    protected void RegisterPropertyDestroyer(Action destroyer)
    {
      // A destroyer that takes no value is kept as a setter that ignores the null it is given.
      m_PropertyDestroyers.Add(new Action<object>(value => destroyer()));
      GC.KeepAlive(this);
    }

    protected void RegisterEditableStringDestroyer(Action<EditableStringViewModel> setter)
    {
      m_PropertyDestroyers.Add(setter);
      GC.KeepAlive(this);
    }

    protected void RegisterCollectionDestroyer(Action<ToolAssemblyTreeItemCollection> setter)
    {
      m_PropertyDestroyers.Add(setter);
      GC.KeepAlive(this);
    }

    protected void RegisterModalStackDestroyer(Action<ModalContentBaseViewModelStack> setter)
    {
      m_PropertyDestroyers.Add(setter);
      GC.KeepAlive(this);
    }

    protected void RegisterCommandDestroyer(Action<ICommand> setter)
    {
      // Command setters go into one multicast delegate rather than the list, so DestroyNative
      // clears every command before any other property.
      m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
      GC.KeepAlive(this);
    }

    protected unsafe void InitializeCollection(Action<ToolAssemblyTreeItemCollection> setter, global::IToolAssemblyTreeItemReferenceCollection* collection)
    {
      // Casts the typed collection pointer to NativeHandleM* for the collection constructor and
      // passes the new wrapper to the setter.
      setter.Invoke(new ToolAssemblyTreeItemCollection((global::NativeHandleM*)collection));
      GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        // The nested finally blocks dispose the observer and model handles even if a destroyer
        // throws, and they release the observer before the model it watches.
        try
        {
          DestroyNative();
        }
        finally
        {
          try
          {
            m_spModelObserverImpl.Dispose();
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
