/*
 * Dispose(true) goes to DestroyHandle and suppresses finalization; Dispose(false) goes to
 * FinalizeHandle.
 */
using System;
using ManagedUI.Interop;

public sealed partial class MatingObserverHandle
{
  protected void Dispose(bool disposing){
    if(disposing){
      DestroyHandle();
    }else{
      FinalizeHandle();
    }
  }
  public void Dispose(){
    Dispose(true);
    GC.SuppressFinalize(this);
  }
  public unsafe void reset(MatingObserverTarget* ptr){
    Module1.Replace(pPtr, ptr);
    // Keeps this handle reachable until Replace has used pPtr.
    GC.KeepAlive(this);
  }
}
