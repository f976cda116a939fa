/*
 * reset passes the block to Module1.Reset but keeps the handle usable. Dispose releases the block
 * through DestroyHandle and suppresses finalization.
 */
using System;

public sealed partial class ToolAssemblyMatingHandle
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
