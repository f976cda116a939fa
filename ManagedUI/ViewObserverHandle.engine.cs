/*
 * Dispose(true) frees through DestroyHandle and suppresses finalization; Dispose(false) uses
 * FinalizeHandle.
 */
using System;
using ManagedUI.Interop;

public sealed partial class ViewObserverHandle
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
  public unsafe void reset(ViewObserverTarget* ptr){
    Module1.Replace(pPtr, ptr);
    // Keeps this handle reachable until Replace has finished using pPtr.
    GC.KeepAlive(this);
  }
}
