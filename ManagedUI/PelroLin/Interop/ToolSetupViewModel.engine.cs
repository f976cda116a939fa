/*
 * Declares the nested option enums and chains disposal to ToolSetupModelBase after setting the
 * local flag.
 */
using ManagedUI.Interop;
using System.Runtime.CompilerServices;

namespace PelroLin.Interop;

public partial class ToolSetupViewModel
{
  /// <summary>
  /// With default numbering the first member of each enum is 0 and the second is 1. For example,
  /// Right is 1, so Enum.Parse also maps "1" to Right.
  /// </summary>
  public enum DefaultActiveSpindle
  {
    Left, 
    Right
  }
  public enum MountingPositionOrientation
  {
    Vertical, 
    Horizontal
  }
  public enum SpindleRotation
  {
    Counterclockwise, 
    Clockwise
  }
  public enum TurretPosition
  {
    Top, 
    Bottom
  }
  private void EngineCleanUp(){
    if(!m_IsDisposed){
      m_IsDisposed = true;
    }
  }
  private void EngineInitialize(){
  }
  protected override void Dispose(bool disposing){
    if(disposing){
      try{
        EngineCleanUp();
      }finally{
        // Runs in a finally, so the base releases native resources even if local cleanup throws.
        base.Dispose(true);
      }
    }else{
      base.Dispose(false);
    }
  }
}
