/*
 * Owns a native block that Module1.Block builds from an observer pointer. reset passes the block
 * to Module1.ResetModelObserver, and Dispose frees it through Module1.Free whether called with
 * true or false. ThreadFormViewModelBase holds one of these for its model observer.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using NativeLayouts;

public sealed partial class ModelObserverHandle2:IDisposable
{
    private unsafe Block16Int050* pPtr;

    public unsafe void reset()
    {
        Module1.ResetModelObserver(pPtr);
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

    public unsafe ModelObserverHandle2(void* p) => pPtr = Module1.Block<Block16Int050>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}
