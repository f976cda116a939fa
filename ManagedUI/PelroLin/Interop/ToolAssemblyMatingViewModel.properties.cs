/*
 * Exposes the mating commands and the stop-on-contact flag as change-notifying properties. Every
 * private setter follows one pattern. A non-null value first registers a lambda with the base
 * class. Then, if the reference differs, the setter stores the value, raises PropertyChanged and
 * disposes the old value. When the base cleans up, it calls each lambda with null. That takes the
 * change path: the property becomes null, bindings are told, and the held object is disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using ManagedUI.Interop;
using System.Runtime.CompilerServices;

namespace PelroLin.Interop;

public partial class ToolAssemblyMatingViewModel
{
  /// <summary>
  /// DisplayName drops the Command suffix for TypeDescriptor-based views such as a property grid.
  /// </summary>
  [DisplayName("MateCoincident")]
  public ICommand MateCoincidentCommand { 
    get {
      return m_MateCoincidentCommand;
    }
    private set {
      if(value != null){
        // Registration comes before the reference check, so assigning the same command again adds
        // another setter to the multicast delegate. A null value registers nothing, which lets
        // cleanup's null assignment pass through.
        RegisterCommandDestroyer(command => MateCoincidentCommand = command);
      }
      if(!ReferenceEquals(m_MateCoincidentCommand, value)){
        var oldValue = m_MateCoincidentCommand;
        m_MateCoincidentCommand = value;
        // Listeners see the new command before the old one is disposed. A command is disposed only
        // if it implements IDisposable.
        RaisePropertyChanged("MateCoincidentCommand");
        (oldValue as IDisposable)?.Dispose();
      }
    }
  }
  [DisplayName("MatePerpendicular")]
  public ICommand MatePerpendicularCommand { 
    get {
      return m_MatePerpendicularCommand;
    }
    private set {
      if(value != null){
        RegisterCommandDestroyer(command => MatePerpendicularCommand = command);
      }
      if(!ReferenceEquals(m_MatePerpendicularCommand, value)){
        var oldValue = m_MatePerpendicularCommand;
        m_MatePerpendicularCommand = value;
        RaisePropertyChanged("MatePerpendicularCommand");
        (oldValue as IDisposable)?.Dispose();
      }
    }
  }
  [DisplayName("MateParallel")]
  public ICommand MateParallelCommand { 
    get {
      return m_MateParallelCommand;
    }
    private set {
      if(value != null){
        RegisterCommandDestroyer(command => MateParallelCommand = command);
      }
      if(!ReferenceEquals(m_MateParallelCommand, value)){
        var oldValue = m_MateParallelCommand;
        m_MateParallelCommand = value;
        RaisePropertyChanged("MateParallelCommand");
        (oldValue as IDisposable)?.Dispose();
      }
    }
  }
  [DisplayName("MateDynamic")]
  public ICommand MateDynamicCommand { 
    get {
      return m_MateDynamicCommand;
    }
    private set {
      if(value != null){
        RegisterCommandDestroyer(command => MateDynamicCommand = command);
      }
      if(!ReferenceEquals(m_MateDynamicCommand, value)){
        var oldValue = m_MateDynamicCommand;
        m_MateDynamicCommand = value;
        RaisePropertyChanged("MateDynamicCommand");
        (oldValue as IDisposable)?.Dispose();
      }
    }
  }
  public EditableBoolViewModel IsStoppingOnContact { 
    get {
      return m_IsStoppingOnContact;
    }
    private set {
      if(value != null){
        RegisterBoolDestroyer(model => IsStoppingOnContact = model);
      }
      if(!ReferenceEquals(m_IsStoppingOnContact, value)){
        var oldValue = m_IsStoppingOnContact;
        m_IsStoppingOnContact = value;
        RaisePropertyChanged("IsStoppingOnContact");
        // The editable bool model is disposed directly, with no IDisposable cast.
        oldValue?.Dispose();
      }
    }
  }
}
