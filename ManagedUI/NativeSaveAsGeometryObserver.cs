/*
 * Owns a natively allocated block built from a save-as-geometry observer implementation. reset
 * passes the block and a new implementation to native code, and both Dispose paths free the block
 * through Module1.Free.
 */
using System;
using System.Runtime.ExceptionServices;

public sealed partial class NativeSaveAsGeometryObserver : IDisposable
{
    private unsafe Standard.NativeBlock16N33* pPtr;

    public unsafe void reset(ManagedUI.Interop.NativeSaveAsGeometryObserverImpl* ptr)
    {
        NativeMethods.ResetSaveAsGeometryObserver(pPtr, ptr);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseOnDispose();
        }
        else
        {
            // The finalizer path frees the block exactly as Dispose(true) does.
            ReleaseOnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public unsafe NativeSaveAsGeometryObserver(ManagedUI.Interop.NativeSaveAsGeometryObserverImpl* p) => pPtr = Module1.Block<Standard.NativeBlock16N33>(p);
    private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
    private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
