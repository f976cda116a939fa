/*
 * Owns a native block built from a NativeTarget pointer through Module1.Block. reset forwards a
 * new target to Module1.ResetNativeHandleOwner, and either Dispose path frees the block through
 * Module1.Free. Dispose() also suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

public sealed partial class NativeHandleOwner : IDisposable
{
  private unsafe Standard.NativeBlock16N41 *pPtr;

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

  public unsafe void reset(global::ManagedUI.Interop.NativeTarget *ptr)
  {
    global::Module1.ResetNativeHandleOwner(pPtr, ptr);
    GC.KeepAlive(this);
  }

  public unsafe NativeHandleOwner(global::ManagedUI.Interop.NativeTarget* p) => pPtr = Module1.Block<Standard.NativeBlock16N41>(p);
  private unsafe void DestroyNative() => Module1.Free(ref pPtr);
  private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
