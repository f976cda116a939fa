/*
 * Owns a native block built by Module1.Block from an InsertAndDefinitionObserverTarget pointer and
 * frees it on disposal; reset swaps in a new target through Module1.Replace.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Standard;

public sealed partial class NativeModelObserverReference : System.IDisposable
{
  private unsafe NativeBlock16N25* pPtr;

  /// <summary>
  /// Both branches free the block the same way.
  /// </summary>
  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
  {
    if (A_0)
    {
      this.DestroyNative();
    }
    else
    {
      this.FinalizeNative();
    }
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Passes the current block and the new target to Module1.Replace, keeping this instance alive
  /// until it returns.
  /// </summary>
  public unsafe void reset(ManagedUI.Interop.InsertAndDefinitionObserverTarget* ptr)
  {
    Module1.Replace(this.pPtr, ptr);
    GC.KeepAlive(this);
  }

  public unsafe NativeModelObserverReference(ManagedUI.Interop.InsertAndDefinitionObserverTarget* p) => pPtr = Module1.Block<NativeBlock16N25>(p);
  private unsafe void DestroyNative() => Module1.Free(ref pPtr);
  private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
