/*
 * Owns a native block built around a NativeModelObserverTarget pointer, so the observer lives as
 * long as this handle. reset passes a new target to Module1.ResetModelObserver, and either Dispose
 * path frees the block through Module1.Free.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

public sealed partial class HolderDesignerObserverHandle : IDisposable
{
  private unsafe Standard.NativeBlock16N24 *pPtr;

  public unsafe void reset(global::ManagedUI.Interop.NativeModelObserverTarget *ptr)
  {
    // KeepAlive after the call keeps the handle from being collected while the native reset still
    // uses its block.
    global::Module1.ResetModelObserver(pPtr, ptr);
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

  public unsafe HolderDesignerObserverHandle(global::ManagedUI.Interop.NativeModelObserverTarget* p) => pPtr = Module1.Block<Standard.NativeBlock16N24>(p);
  private unsafe void DestroyNative() => Module1.Free(ref pPtr);
  private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
