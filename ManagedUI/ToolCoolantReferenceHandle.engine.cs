/*
 * reset hands the block to Module1.Reset. Dispose(true) frees it through DestroyHandle, and
 * Dispose(false) through FinalizeHandle.
 */
using System;

public sealed partial class ToolCoolantReferenceHandle
{
  public unsafe void reset(){
    Module1.Reset(pPtr);
    GC.KeepAlive(this);
  }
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
}
