/*
 * Owns a native block made by Module1.Block from the pointer that Module1.Observe returns in the
 * SegmentModelBase constructor. That base disposes it after destroying its properties and before
 * disposing its native model; Dispose frees the block.
 */
using System;
using System.Runtime.InteropServices;

public sealed partial class SegmentObserver : IDisposable
{
    private unsafe NativeLayouts.Block16Int058* pPtr;

    public unsafe void reset()
    {
        NativeModule.ResetSegmentObserver(pPtr);
        GC.KeepAlive(this);
        return;
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Either path ends in Module1.Free on the same block.
        if (disposing)
        {
            Delete();
        }
        else
        {
            DeleteFromFinalizer();
        }
        return;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
        return;
    }

    public unsafe SegmentObserver(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int058>(p);
    private unsafe void Delete() => Module1.Free(ref pPtr);
    private unsafe void DeleteFromFinalizer() => Module1.Free(ref pPtr);
}
