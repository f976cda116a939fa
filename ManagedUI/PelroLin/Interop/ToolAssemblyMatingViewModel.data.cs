/*
 * Backing fields for the four mating commands and the stop-on-contact flag. Each field is written
 * through its property setter, which notifies listeners and disposes the replaced value.
 */
using ManagedUI.Interop;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace PelroLin.Interop;

public partial class ToolAssemblyMatingViewModel : ToolAssemblyMatingModelBase
{
  private bool m_IsDisposed;
  private ICommand m_MateCoincidentCommand;
  private ICommand m_MatePerpendicularCommand;
  private ICommand m_MateParallelCommand;
  private ICommand m_MateDynamicCommand;
  private EditableBoolViewModel m_IsStoppingOnContact;
}
