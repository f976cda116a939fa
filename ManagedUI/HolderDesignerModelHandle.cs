/*
 * Owns a native block built from an IHolderDesignerManager pointer and gives that pointer back to
 * managed callers. The constructor builds the block through Module1.Block. GetNativeModel and
 * op_MemberSelection read the pointer stored at the block's start. reset asks Module1 to reset the
 * held model, and both Dispose paths free the block through Module1.Free.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

public sealed partial class HolderDesignerModelHandle : IDisposable
{
  private unsafe Standard.OpaqueBlock16_16 *pPtr;

  public unsafe global::IHolderDesignerManager *GetNativeModel()
  {
    // Reads the first pointer-sized slot of the block; GC.KeepAlive keeps this handle reachable
    // until the read has finished.
    global::IHolderDesignerManager *result = *(global::IHolderDesignerManager **)pPtr;
    GC.KeepAlive(this);
    return result;
  }

  [SpecialName]
  public unsafe global::IHolderDesignerManager* op_MemberSelection()
  {
    global::IHolderDesignerManager *result = *(global::IHolderDesignerManager **)pPtr;
    GC.KeepAlive(this);
    return result;
  }

  public unsafe void reset()
  {
    global::Module1.ResetNativeModel(pPtr);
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

  public unsafe HolderDesignerModelHandle(global::IHolderDesignerManager* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_16>(p);
  private unsafe void DestroyNative() => Module1.Free(ref pPtr);
  private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
