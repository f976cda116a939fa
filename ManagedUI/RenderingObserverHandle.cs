/*
 * Owns the native block that Module1.Block creates around an observer pointer; here it is the
 * pointer ModelRenderingViewModelBase registers for its rendering. reset forwards the block to
 * Module1.ResetRenderingObserver, and both dispose paths free it through Module1.Free.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using NativeLayouts;

public sealed partial class RenderingObserverHandle:IDisposable
{
    private unsafe Block16Int047* pPtr;

    public unsafe void reset()
    {
        Module1.ResetRenderingObserver(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe RenderingObserverHandle(void* p) => pPtr = Module1.Block<Block16Int047>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}
