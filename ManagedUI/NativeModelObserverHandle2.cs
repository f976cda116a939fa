/*
 * Keeps a native block made from the observer the base view model gets when it starts observing
 * its tool designer manager. The view model disposes this handle after releasing its properties
 * and before the model handle.
 */
using System;
using System.Runtime.ExceptionServices;
using NativeLayouts;

/// <summary>
/// Owns the native observer attached to a tool designer manager model.
/// </summary>
public sealed unsafe partial class NativeModelObserverHandle2 : IDisposable
{
    private Block16Int089* pPtr;

    public void reset()
    {
        NativeMethods.ResetModelObserverHandle(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        // Both paths free the block with the same call.
        if (disposing)
            DestroyHandle();
        else
            FinalizeHandle();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public unsafe NativeModelObserverHandle2(void* p) => pPtr = Module1.Block<Block16Int089>(p);
    private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
    private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
