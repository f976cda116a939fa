/*
 * Disposal chains to the base. The local flag is set first, and base.Dispose(true) runs in a
 * finally. Dispose(false) passes straight through.
 */
using ManagedUI.Interop;
using System.Runtime.CompilerServices;

namespace PelroLin.Interop;

public partial class ToolAssemblyMatingViewModel
{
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
        base.Dispose(true);
      }
    }else{
      base.Dispose(false);
    }
  }
}
