/*
 * Two disposable owners of a native block: the constructor gets the block from Module1.Block for
 * the incoming pointer, and both dispose paths hand it to Module1.Free.
 * NativeStandardSizeToolHandle also reads the block's first word back as the interface pointer,
 * through either GetNative or op_MemberSelection, which return the same value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using Cnc.Tool.Applets.MillToolDesigner.Observable;

using NativeLayouts;

public sealed partial class NativeStandardSizeToolHandle : IDisposable
{
  private unsafe NativeStandardSizeToolState* pPtr;
  public unsafe IStandardSizeToolReference* GetNative()
  {
    IStandardSizeToolReference* result = *(IStandardSizeToolReference**)this.pPtr;
    // Keeps this handle reachable until after the read, so its cleanup cannot release the block
    // while the block is still being dereferenced.
    GC.KeepAlive(this);
    return result;
  }
  [SpecialName]
  public unsafe IStandardSizeToolReference* op_MemberSelection()
  {
    IStandardSizeToolReference* result = *(IStandardSizeToolReference**)this.pPtr;
    GC.KeepAlive(this);
    return result;
  }
  public unsafe void reset()
  {
    Module1.ResetStandardSizeToolPointer(this.pPtr);
    GC.KeepAlive(this);
  }
  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.ReleaseOnDispose();
      return;
    }
    this.ReleaseOnFinalize();
  }
  public void Dispose()
  {
    this.Dispose(true);
    // The block has just been released, so finalization would have nothing left to do.
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  public unsafe NativeStandardSizeToolHandle(IStandardSizeToolReference* p) => pPtr = Module1.Block<NativeStandardSizeToolState>(p);
  /// <summary>
  /// Both paths do the same work; the field goes by ref so Module1.Free can update the stored
  /// pointer.
  /// </summary>
  private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
  private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}

public sealed partial class NativeResetHandle : IDisposable
{
  private unsafe Block16Int054* pPtr;
  public unsafe void reset()
  {
    Module1.ResetNativeResetPointer(this.pPtr);
    GC.KeepAlive(this);
  }
  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.ReleaseOnDispose();
      return;
    }
    this.ReleaseOnFinalize();
  }
  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  public unsafe NativeResetHandle(void* p) => pPtr = Module1.Block<Block16Int054>(p);
  private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
  private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
