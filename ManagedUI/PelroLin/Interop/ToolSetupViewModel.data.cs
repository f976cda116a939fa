/*
 * Backing state for the tool-setup view model: six commands, an editable bool and an editable
 * double. Each is paired with a property setter that registers its own teardown with
 * ToolSetupModelBase.
 */
using ManagedUI.Interop;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace PelroLin.Interop;

public partial class ToolSetupViewModel : ToolSetupModelBase
{
  private bool m_IsDisposed;
  private ICommand m_SelectPlungeDirectionCommand;
  private ICommand m_SelectFeedDirectionCommand;
  private ICommand m_EnumMountingPositionOrientationOptionCommand;
  private ICommand m_EnumTurretPositionOptionCommand;
  private ICommand m_EnumDefaultActiveSpindleOptionCommand;
  private ICommand m_EnumSpindleRotationOptionCommand;
  private EditableBoolViewModel m_MountingPositionReverse;
  private EditableDoubleViewModel m_ToolAngle;
}
