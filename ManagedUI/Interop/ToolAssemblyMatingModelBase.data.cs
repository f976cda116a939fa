/*
 * Supplies the change and error notification plumbing and the teardown registry for the managed
 * model over a native tool-assembly-mating object. Derived property setters call the Register
 * methods. Cleanup later invokes each stored delegate with null to clear its property.
 * RaisePropertyChanged and RaiseErrorsChanged build the event arguments and pass through the
 * overridable raise_ methods.
 */
namespace ManagedUI.Interop;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
public partial class ToolAssemblyMatingModelBase
{
  private PropertyChangedEventHandler m_PropertyChanged;
  private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
  protected readonly ToolAssemblyMatingHandle m_spNativeModel;
  private readonly ModelObserverHandle m_spModelObserverImpl;
  private bool m_IsDisposed;
  /// <summary>
  /// Command setters are combined into this one multicast delegate, so a single call with null
  /// clears every registered command property.
  /// </summary>
  private Action<System.Windows.Input.ICommand> m_CommandDestroyer;
  /// <summary>
  /// Stores setters of different Action types, hence the plain Delegate element type.
  /// </summary>
  private readonly List<Delegate> m_PropertyDestroyers;

  public virtual event PropertyChangedEventHandler PropertyChanged{
    // Synchronized locks the instance around add and remove, so concurrent subscribers cannot lose
    // a handler in the read-modify-write of +=.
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
    // The ?. operator reads the field once, so a handler removed elsewhere between the check and
    // the call cannot cause a null dereference.
    m_PropertyChanged?.Invoke(sender, args);
  }
  public virtual void RaisePropertyChanged(string propertyName){
    raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
  }
  public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged{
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
    m_ErrorsChanged?.Invoke(sender, args);
  }
  public unsafe IToolAssemblyMating* RawNativeModel => m_spNativeModel.GetHandle();
  protected void RegisterBoolDestroyer(Action<EditableBoolViewModel> setter){
    m_PropertyDestroyers.Add(setter);
  }
  protected void RegisterCommandDestroyer(Action<System.Windows.Input.ICommand> setter){
    m_CommandDestroyer += setter;
  }
  public void RaiseErrorsChanged(string propertyName){
    raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
  }
}
