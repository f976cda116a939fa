/*
 * Owns a native block created from an IInsertAndDefinitionModal pointer, reads the model pointer
 * back from the block's first eight bytes, and frees the block on disposal.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Standard;

public sealed partial class NativeModelReference : System.IDisposable
{
  private unsafe OpaqueBlock16_17* pPtr;

  public unsafe IInsertAndDefinitionModal* GetNativeModel()
  {
    // The block's first field is read as a 64-bit value and reinterpreted as the model pointer.
    IInsertAndDefinitionModal* modalPtr = (IInsertAndDefinitionModal*) *(long*) this.pPtr;
    GC.KeepAlive(this);
    return modalPtr;
  }

  /// <summary>
  /// Performs the same read as GetNativeModel, exposed under the member-selection operator name.
  /// </summary>
  [SpecialName]
  public unsafe IInsertAndDefinitionModal* op_MemberSelection()
  {
    IInsertAndDefinitionModal* modalPtr = (IInsertAndDefinitionModal*) *(long*) this.pPtr;
    GC.KeepAlive(this);
    return modalPtr;
  }

  /// <summary>
  /// Passes the block to Module1.Reset; the block pointer itself is freed only through Dispose.
  /// </summary>
  public unsafe void reset()
  {
    Module1.Reset(this.pPtr);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// The disposing and non-disposing paths both end in Module1.Free on the same pointer field.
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

  public unsafe NativeModelReference(IInsertAndDefinitionModal* p) => pPtr = Module1.Block<OpaqueBlock16_17>(p);
  private unsafe void DestroyNative() => Module1.Free(ref pPtr);
  private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
