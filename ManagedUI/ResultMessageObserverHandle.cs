/*
 * Owns a native block for a result-message observer. The constructor stores what Module1.Block
 * returns for the pointer, reset passes the block to Module1.Reset, and both Dispose paths pass
 * the field by reference to Module1.Free.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

public sealed partial class ResultMessageObserverHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int073* pPtr;

    public unsafe void reset()
    {
        Module1.Reset((NativeLayouts.Block16Int073*)pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
            return;
        }
        FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The pointer is untyped, so any observer pointer is accepted here.
    /// </summary>
    public unsafe ResultMessageObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int073>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
