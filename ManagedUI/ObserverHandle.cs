/*
 * Owns a native observer block. The constructor stores what Module1.Block returns for the given
 * pointer, reset passes the block to Module1.Reset, and both Dispose paths pass the field by
 * reference to Module1.Free.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

public sealed partial class ObserverHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int071* pPtr;

    public unsafe void reset()
    {
        Module1.Reset((NativeLayouts.Block16Int071*)pPtr);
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
        // Keeps this handle reachable until SuppressFinalize has returned.
        GC.KeepAlive(this);
    }

    public unsafe ObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int071>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
