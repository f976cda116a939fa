/*
 * Holds a native block built by Module1 from an untyped observer pointer, offers no accessor for
 * it, and frees it on Dispose. NativeViewModelBase2 disposes it before its model handle.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeModelObserver : IDisposable
{
    unsafe NativeLayouts.Block16Int084* pPtr;

    public unsafe void reset()
    {
        Module1.ResetModelObserver(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions()]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
    {
        // Either branch ends in the same Module1.Free call on the block.
        if (disposing)
        {
            DisposeManaged();
        }
        else
        {
            DisposeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe NativeModelObserver(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int084>(p);
    private unsafe void DisposeManaged() => Module1.Free(ref pPtr);
    private unsafe void DisposeNative() => Module1.Free(ref pPtr);
}
