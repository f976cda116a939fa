/*
 * Gives a view model over a native tool-coolant reference the same lifecycle as
 * InsertAndDefinitionViewModelBase. It holds a ToolCoolantReferenceHandle and a ViewObserverHandle
 * and raises property-change and data-error notifications. On disposal it calls the registered
 * command and property setters with null, then resets and disposes the native handles. Derived
 * classes register only coolant-state collection setters here, through RegisterPropertyDestroyer,
 * and RawNativeModel reads the raw IToolCoolantReference pointer from the handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Input;

namespace ManagedUI.Interop
{
  [TypeConverter(typeof (ExpandableObjectConverter))]
  public partial class ViewModelBase2 : INotifyPropertyChanged, System.ComponentModel.INotifyDataErrorInfo, System.IDisposable
	{
    private PropertyChangedEventHandler m_PropertyChanged;
    private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
		protected readonly global::ToolCoolantReferenceHandle m_spNativeModel;
		private readonly global::ViewObserverHandle m_spModelObserverImpl;
		private bool m_IsDisposed;
    private Action<ICommand> m_CommandDestroyer;
    /// <summary>
    /// Holds each registered setter; release calls them in the order they were added.
    /// </summary>
    private readonly List<Delegate> m_PropertyDestroyers;
    /// <summary>
    /// Invokes the command setters once and clears them, then calls each property setter with null,
    /// then resets the native handle; Dispose(true) runs this before disposing either handle.
    /// </summary>
    private void ReleaseManagedResources()
    {
      Action<ICommand> action = this.m_CommandDestroyer;
      if (action != null)
      {
        action((ICommand) null);
        this.m_CommandDestroyer = (Action<ICommand>) null;
      }
      foreach (Delegate destroyer in this.m_PropertyDestroyers)
      {
        destroyer.DynamicInvoke(new object[1]
        {
          (object) null
        });
      }
      // Reset is the last step, after every setter has run.
      this.m_spNativeModel.reset();
      if (this.m_IsDisposed)
        return;
      this.m_IsDisposed = true;
    }

    public virtual event PropertyChangedEventHandler PropertyChanged
    {
            // Synchronized serialises add and remove on this instance, so concurrent subscriptions
            // can't overwrite each other.
            [MethodImpl(MethodImplOptions.Synchronized)] add
            {
                this.m_PropertyChanged = (PropertyChangedEventHandler)global::System.Delegate.Combine((global::System.Delegate)this.m_PropertyChanged, (global::System.Delegate)value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)] remove
            {
                this.m_PropertyChanged = (PropertyChangedEventHandler)global::System.Delegate.Remove((global::System.Delegate)this.m_PropertyChanged, (global::System.Delegate)value);
                GC.KeepAlive(this);
            }
    }

    [SpecialName]
    protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
    {
      // Read into a local so a concurrent unsubscribe between the null check and the call can't
      // leave a null delegate to invoke.
      PropertyChangedEventHandler propertyChangedEventHandler = this.m_PropertyChanged;
      if (propertyChangedEventHandler == null)
        return;
      propertyChangedEventHandler(value0, value1);
    }

    public virtual void RaisePropertyChanged(string propertyName)
    {
      this.raise_PropertyChanged((object) this, new PropertyChangedEventArgs(propertyName));
    }

    public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
    {
            [MethodImpl(MethodImplOptions.Synchronized)] add
            {
                this.m_ErrorsChanged = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)global::System.Delegate.Combine((global::System.Delegate)this.m_ErrorsChanged, (global::System.Delegate)value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)] remove
            {
                this.m_ErrorsChanged = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)global::System.Delegate.Remove((global::System.Delegate)this.m_ErrorsChanged, (global::System.Delegate)value);
                GC.KeepAlive(this);
            }
    }

    [SpecialName]
    protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
    {
      EventHandler<DataErrorsChangedEventArgs> dataErrorsChangedEventHandler = this.m_ErrorsChanged;
      dataErrorsChangedEventHandler?.Invoke(value0, value1);
    }

    public unsafe IToolCoolantReference* RawNativeModel
    {
      get
      {
        // The KeepAlive below keeps this instance, and with it the handle field, reachable until
        // GetHandle has returned.
        IToolCoolantReference* nativePointer = this.m_spNativeModel.GetHandle();
        GC.KeepAlive(this);
        return nativePointer;
      }
    }

    /// <summary>
    /// Adds the setter to the destroyer list; registering a setter twice makes it run twice on
    /// release.
    /// </summary>
    protected void RegisterPropertyDestroyer(Action<MCCoreBase.Interop.Toolpath.CoolantStateReferenceViewModelCollection> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Does nothing when called with false; with true, the managed release, the observer disposal
    /// and the handle disposal run in that order.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        try
        {
          // If a setter throws, the finally blocks still dispose the observer handle and then the
          // native handle before the exception propagates.
          this.ReleaseManagedResources();
        }
        finally
        {
          try
          {
            ((System.IDisposable) this.m_spModelObserverImpl).Dispose();
          }
          finally
          {
            ((System.IDisposable) this.m_spNativeModel).Dispose();
          }
        }
      }
    }

    /// <summary>
    /// Disposes the handles through Dispose(true) and suppresses finalization of this instance.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Raises ErrorsChanged for the named property, with this instance as sender.
    /// </summary>
    public void RaiseErrorsChanged(string propertyName)
    {
      this.raise_ErrorsChanged((object) this, new DataErrorsChangedEventArgs(propertyName));
    }
  }
}
