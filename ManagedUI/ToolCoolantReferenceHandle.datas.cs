/*
 * Wraps a NativeBlock16N04 obtained from Module1.Block and reads an IToolCoolantReference pointer
 * from the start of the block. Teardown frees it through Module1.Free.
 */
using System;
using Standard;
using System.Runtime.CompilerServices;

public sealed partial class ToolCoolantReferenceHandle : IDisposable
{
  private unsafe NativeBlock16N04* pPtr;

  public unsafe IToolCoolantReference* GetHandle(){
    // Dereferences the first pointer-sized slot of the block as the interface pointer.
    var result = *((IToolCoolantReference**)pPtr);
    // Keeps the handle alive past the read, so the block is not released during the dereference.
    GC.KeepAlive(this);
    return result;
  }
  [SpecialName]
  public unsafe IToolCoolantReference* op_MemberSelection(){
    // Yields the same pointer as GetHandle.
    var result = *((IToolCoolantReference**)pPtr);
    GC.KeepAlive(this);
    return result;
  }

  public unsafe ToolCoolantReferenceHandle(void* p) => pPtr = Module1.Block<NativeBlock16N04>(p);
  private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
