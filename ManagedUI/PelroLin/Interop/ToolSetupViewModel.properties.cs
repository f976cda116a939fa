/*
 * Publishes the tool-setup commands, the mounting-reverse flag and the tool angle as
 * change-notifying properties, and turns string command arguments into enum choices. Each private
 * setter registers a clearing lambda with ToolSetupModelBase when given a non-null value. On a
 * reference change, it then stores the value, raises PropertyChanged and disposes the replaced
 * object. Base cleanup later replays those lambdas with null to empty each property. The four
 * OnEnum handlers parse their argument into the matching nested enum and assign it to an option
 * property.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using ManagedUI.Interop;
using System.Runtime.CompilerServices;

namespace PelroLin.Interop;

public partial class ToolSetupViewModel
{
  /// <summary>
  /// TypeDescriptor-based views show this DisplayName, which omits the Command suffix, instead of
  /// the property name.
  /// </summary>
  [DisplayName("SelectPlungeDirection")]
  public ICommand SelectPlungeDirectionCommand { 
    get {
      return m_SelectPlungeDirectionCommand;
    }
    private set {
      if(value != null){
        // Command setters join the base's multicast m_CommandDestroyer, so one null call at
        // cleanup clears all six commands. Passing null adds nothing, so that cleanup call does
        // not register again.
        RegisterCommandDestroyer(command => SelectPlungeDirectionCommand = command);
      }
      // ReferenceEquals compares identity, so an equivalent but distinct command instance still
      // counts as a change and replaces the old one.
      if(!ReferenceEquals(m_SelectPlungeDirectionCommand, value)){
        var oldValue = m_SelectPlungeDirectionCommand;
        m_SelectPlungeDirectionCommand = value;
        // Notification goes out before the old command is disposed, so bindings move to the new
        // instance first. Only commands that implement IDisposable are disposed.
        RaisePropertyChanged("SelectPlungeDirectionCommand");
        (oldValue as IDisposable)?.Dispose();
      }
    }
  }
  [DisplayName("SelectFeedDirection")]
  public ICommand SelectFeedDirectionCommand { 
    get {
      return m_SelectFeedDirectionCommand;
    }
    private set {
      if(value != null){
        RegisterCommandDestroyer(command => SelectFeedDirectionCommand = command);
      }
      if(!ReferenceEquals(m_SelectFeedDirectionCommand, value)){
        var oldValue = m_SelectFeedDirectionCommand;
        m_SelectFeedDirectionCommand = value;
        RaisePropertyChanged("SelectFeedDirectionCommand");
        (oldValue as IDisposable)?.Dispose();
      }
    }
  }
  [DisplayName("EnumMountingPositionOrientationOption")]
  public ICommand EnumMountingPositionOrientationOptionCommand { 
    get {
      return m_EnumMountingPositionOrientationOptionCommand;
    }
    private set {
      if(value != null){
        // The same registration pattern as the other commands: re-assigning the same instance adds
        // one more entry to the multicast delegate.
        RegisterCommandDestroyer(command => EnumMountingPositionOrientationOptionCommand = command);
      }
      if(!ReferenceEquals(m_EnumMountingPositionOrientationOptionCommand, value)){
        var oldValue = m_EnumMountingPositionOrientationOptionCommand;
        m_EnumMountingPositionOrientationOptionCommand = value;
        RaisePropertyChanged("EnumMountingPositionOrientationOptionCommand");
        (oldValue as IDisposable)?.Dispose();
      }
    }
  }
  [DisplayName("EnumTurretPositionOption")]
  public ICommand EnumTurretPositionOptionCommand { 
    get {
      return m_EnumTurretPositionOptionCommand;
    }
    private set {
      if(value != null){
        RegisterCommandDestroyer(command => EnumTurretPositionOptionCommand = command);
      }
      if(!ReferenceEquals(m_EnumTurretPositionOptionCommand, value)){
        var oldValue = m_EnumTurretPositionOptionCommand;
        m_EnumTurretPositionOptionCommand = value;
        RaisePropertyChanged("EnumTurretPositionOptionCommand");
        (oldValue as IDisposable)?.Dispose();
      }
    }
  }
  [DisplayName("EnumDefaultActiveSpindleOption")]
  public ICommand EnumDefaultActiveSpindleOptionCommand { 
    get {
      return m_EnumDefaultActiveSpindleOptionCommand;
    }
    private set {
      if(value != null){
        RegisterCommandDestroyer(command => EnumDefaultActiveSpindleOptionCommand = command);
      }
      if(!ReferenceEquals(m_EnumDefaultActiveSpindleOptionCommand, value)){
        var oldValue = m_EnumDefaultActiveSpindleOptionCommand;
        m_EnumDefaultActiveSpindleOptionCommand = value;
        RaisePropertyChanged("EnumDefaultActiveSpindleOptionCommand");
        (oldValue as IDisposable)?.Dispose();
      }
    }
  }
  [DisplayName("EnumSpindleRotationOption")]
  public ICommand EnumSpindleRotationOptionCommand { 
    get {
      return m_EnumSpindleRotationOptionCommand;
    }
    private set {
      if(value != null){
        RegisterCommandDestroyer(command => EnumSpindleRotationOptionCommand = command);
      }
      if(!ReferenceEquals(m_EnumSpindleRotationOptionCommand, value)){
        var oldValue = m_EnumSpindleRotationOptionCommand;
        m_EnumSpindleRotationOptionCommand = value;
        RaisePropertyChanged("EnumSpindleRotationOptionCommand");
        (oldValue as IDisposable)?.Dispose();
      }
    }
  }
  public EditableBoolViewModel MountingPositionReverse { 
    get {
      return m_MountingPositionReverse;
    }
    private set {
      if(value != null){
        // Bool setters go into the base's m_PropertyDestroyers list rather than the command
        // delegate, and cleanup calls each one through DynamicInvoke.
        RegisterBoolDestroyer(model => MountingPositionReverse = model);
      }
      if(!ReferenceEquals(m_MountingPositionReverse, value)){
        var oldValue = m_MountingPositionReverse;
        m_MountingPositionReverse = value;
        RaisePropertyChanged("MountingPositionReverse");
        oldValue?.Dispose();
      }
    }
  }
  public EditableDoubleViewModel ToolAngle { 
    get {
      return m_ToolAngle;
    }
    private set {
      if(value != null){
        // Uses the double-typed registration; the list stores it as a plain Delegate beside the
        // bool setters.
        RegisterDoubleDestroyer(model => ToolAngle = model);
      }
      if(!ReferenceEquals(m_ToolAngle, value)){
        var oldValue = m_ToolAngle;
        m_ToolAngle = value;
        RaisePropertyChanged("ToolAngle");
        // Unlike the commands, the editable value models are disposed directly, with no cast.
        oldValue?.Dispose();
      }
    }
  }
  /// <summary>
  /// Enum.Parse here is case-sensitive and accepts member names or numeric strings. "Horizontal"
  /// and "1" both give Horizontal, and "5" gives an undefined value 5. "horizontal", an unknown
  /// name or null throws before the option property is assigned.
  /// </summary>
  private void OnEnumMountingPositionOrientationOptionCommand(string value){
    // The enum type is taken from a member's GetType(), which equals
    // typeof(MountingPositionOrientation).
    MountingPositionOrientationOption = (MountingPositionOrientation)Enum.Parse(MountingPositionOrientation.Vertical.GetType(), value);
  }
  private void OnEnumTurretPositionOptionCommand(string value){
    // Same parsing rules: "Bottom" or "1" selects TurretPosition.Bottom.
    TurretPositionOption = (TurretPosition)Enum.Parse(TurretPosition.Top.GetType(), value);
  }
  private void OnEnumDefaultActiveSpindleOptionCommand(string value){
    // Same parsing rules: "Left" or "0" selects DefaultActiveSpindle.Left.
    DefaultActiveSpindleOption = (DefaultActiveSpindle)Enum.Parse(DefaultActiveSpindle.Left.GetType(), value);
  }
  private void OnEnumSpindleRotationOptionCommand(string value){
    // Same parsing rules: "Clockwise" or "1" selects SpindleRotation.Clockwise.
    SpindleRotationOption = (SpindleRotation)Enum.Parse(SpindleRotation.Counterclockwise.GetType(), value);
  }
}
