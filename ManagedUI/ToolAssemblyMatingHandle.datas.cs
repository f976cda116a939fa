/*
 * Wraps a NativeBlock16N01 obtained from Module1.Block and reads the IToolAssemblyMating pointer
 * stored at the start of the block. Both teardown paths release the block through Module1.Free.
 */
using System;
using Standard;
using System.Runtime.CompilerServices;

public sealed partial class ToolAssemblyMatingHandle : IDisposable
{
  private unsafe NativeBlock16N01* pPtr;

  public unsafe IToolAssemblyMating* GetHandle(){
    // Treats the first pointer-sized slot of the block as the interface pointer.
    var result = *((IToolAssemblyMating**)pPtr);
    // Keeps this handle reachable until after the read, so finalization cannot release the block
    // during the dereference.
    GC.KeepAlive(this);
    return result;
  }
  [SpecialName]
  public unsafe IToolAssemblyMating* op_MemberSelection(){
    var result = *((IToolAssemblyMating**)pPtr);
    GC.KeepAlive(this);
    return result;
  }

  public unsafe ToolAssemblyMatingHandle(void* p) => pPtr = Module1.Block<NativeBlock16N01>(p);
  private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
