/*
 * Owns a natively allocated block built from a result-message observer implementation. reset
 * passes the block and a new implementation to native code, and both Dispose paths free the block
 * through Module1.Free.
 */
using System;
using System.Runtime.ExceptionServices;

public sealed partial class NativeResultMessageObserver : IDisposable
{
    private unsafe Standard.NativeBlock16N32* pPtr;

    public unsafe void reset(ManagedUI.Interop.NativeResultMessageObserverImpl* ptr)
    {
        NativeMethods.ResetResultMessageObserver(pPtr, ptr);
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

    public unsafe NativeResultMessageObserver(ManagedUI.Interop.NativeResultMessageObserverImpl* p) => pPtr = Module1.Block<Standard.NativeBlock16N32>(p);
    private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
    private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
