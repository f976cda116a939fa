/*
 * Owns a native observer block over a NativeCollectionHandle. op_Assign replaces the block with a
 * freshly built 16-byte one, and op_MemberSelection reads the collection pointer stored at the
 * block's start. reset forwards a new collection to Module1.ResetCollectionObserver, and Dispose
 * frees the block through Module1.Free.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

public sealed partial class TreeItemCollectionObserverHandle : IDisposable
{
  private unsafe Standard.NativeBlock16N16 *pPtr;

  [SpecialName]
  public unsafe TreeItemCollectionObserverHandle op_Assign(global::ManagedUI.Interop.NativeCollectionHandle *ptr)
  {
    // Frees the current block before building a new one; when pPtr is null this step is skipped.
    if (pPtr != null)
    {
      DestroyNative();
    }
    Standard.NativeBlock16N16 *num;
    num = (Standard.NativeBlock16N16 *)global::Module1.AllocateMemory(16uL);
    bool flag = false;
    Standard.NativeBlock16N16 *result;
    try
    {
      if (num != null)
      {
        result = global::Module1.ConstructCollectionObserver(num, ptr);
      }
      else
      {
        // A failed allocation leaves pPtr null rather than throwing.
        result = null;
      }
      // flag becomes true only after construction returns; if ConstructCollectionObserver throws,
      // the finally deletes the 16 bytes, so the raw allocation does not leak.
      flag = true;
    }
    finally
    {
      if (!flag)
      {
        global::Module1.delete((void*)num, 16uL);
      }
    }
    pPtr = result;
    GC.KeepAlive(this);
    return this;
  }

  [SpecialName]
  public unsafe global::ManagedUI.Interop.NativeCollectionHandle* op_MemberSelection()
  {
    global::ManagedUI.Interop.NativeCollectionHandle *result = *(global::ManagedUI.Interop.NativeCollectionHandle **)pPtr;
    GC.KeepAlive(this);
    return result;
  }

  public unsafe void reset(global::ManagedUI.Interop.NativeCollectionHandle *ptr)
  {
    global::Module1.ResetCollectionObserver(pPtr, ptr);
    GC.KeepAlive(this);
  }

  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
  {
    if (A_0)
    {
      DestroyNative();
    }
    else
    {
      FinalizeNative();
    }
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  public unsafe TreeItemCollectionObserverHandle(global::ManagedUI.Interop.NativeCollectionHandle* p) => pPtr = Module1.Block<Standard.NativeBlock16N16>(p);
  private unsafe void DestroyNative() => Module1.Free(ref pPtr);
  private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
