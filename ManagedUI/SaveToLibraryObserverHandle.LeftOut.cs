/*
 * Holds a pointer to a native observer block. reset passes the block to Module1.Reset,
 * Dispose(true) calls DestroyNative and Dispose(false) calls FinalizeNative.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

public sealed partial class SaveToLibraryObserverHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int074* pPtr;

    public unsafe void reset()
    {
        Module1.Reset((NativeLayouts.Block16Int074*)pPtr);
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
        // Keeps this handle reachable until finalization is suppressed.
        GC.KeepAlive(this);
    }
}
