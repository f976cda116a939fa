/*
 * Supplies notification plumbing and teardown bookkeeping for the managed model over a native
 * tool-setup object. Property setters in derived classes register their own clearing lambdas.
 * Command setters merge into one multicast delegate; bool and double setters append to a shared
 * list. At cleanup each one is called with null, which nulls the property, raises PropertyChanged
 * and disposes the replaced value. RawNativeModel reads the pointer through the handle's get() on
 * every access.
 */
namespace ManagedUI.Interop;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
public partial class ToolSetupModelBase
{
  private PropertyChangedEventHandler m_PropertyChanged;
  private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
  protected readonly ToolSetupHandle m_spNativeModel;
  private readonly ToolSetupObserverHandle m_spModelObserverImpl;
  private bool m_IsDisposed;
  private Action<System.Windows.Input.ICommand> m_CommandDestroyer;
  /// <summary>
  /// Holds EditableBoolViewModel and EditableDoubleViewModel setters side by side as untyped
  /// delegates.
  /// </summary>
  private readonly List<Delegate> m_PropertyDestroyers;

  public virtual event PropertyChangedEventHandler PropertyChanged{
    [MethodImpl(MethodImplOptions.Synchronized)]
    add{
      m_PropertyChanged += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove{
      m_PropertyChanged -= value;
    }
  }
  protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs args){
    m_PropertyChanged?.Invoke(sender, args);
  }
  public virtual void RaisePropertyChanged(string propertyName){
    raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
  }
  public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged{
    // The instance lock guards the += and -= on m_ErrorsChanged against racing subscribers.
    [MethodImpl(MethodImplOptions.Synchronized)]
    add{
      m_ErrorsChanged += value;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove{
      m_ErrorsChanged -= value;
    }
  }
  protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs args){
    // A null check and invoke on one read of the field; with no subscribers, nothing happens.
    m_ErrorsChanged?.Invoke(sender, args);
  }
  public unsafe IToolSetup* RawNativeModel => m_spNativeModel.get();
  protected void RegisterBoolDestroyer(Action<EditableBoolViewModel> setter){
    m_PropertyDestroyers.Add(setter);
  }
  /// <summary>
  /// Each call appends an entry, and nothing shown removes one before cleanup.
  /// </summary>
  protected void RegisterDoubleDestroyer(Action<EditableDoubleViewModel> setter){
    m_PropertyDestroyers.Add(setter);
  }
  protected void RegisterCommandDestroyer(Action<System.Windows.Input.ICommand> setter){
    m_CommandDestroyer += setter;
  }
  public void RaiseErrorsChanged(string propertyName){
    raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
  }
}
