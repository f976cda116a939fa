/*
 * Owns a native block built by Module1.Block from a segment pointer and hands that pointer back
 * out. SegmentModelBase reads it through GetSegment, calls reset when its properties are
 * destroyed, and then calls Dispose, which frees the block.
 */
using System;
using System.Runtime.InteropServices;

public sealed partial class SegmentNativeModel : IDisposable
{
    private unsafe NativeLayouts.NativeSegment* pPtr;

    public unsafe Cnc.Tool.Applets.Observable.ISegment* GetSegment()
    {
        Cnc.Tool.Applets.Observable.ISegment* pReturnValue;
        // The first 64-bit word of the block holds the segment pointer, so it is read through a
        // long* and cast back to the interface type.
        pReturnValue = (Cnc.Tool.Applets.Observable.ISegment*)*(long*)pPtr;
        GC.KeepAlive(this);
        return pReturnValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public unsafe Cnc.Tool.Applets.Observable.ISegment* op_MemberSelection()
    {
        Cnc.Tool.Applets.Observable.ISegment* pReturnValue;
        // Same read as GetSegment.
        pReturnValue = (Cnc.Tool.Applets.Observable.ISegment*)*(long*)pPtr;
        GC.KeepAlive(this);
        return pReturnValue;
    }

    public unsafe void reset()
    {
        NativeModule.ResetSegment(pPtr);
        GC.KeepAlive(this);
        return;
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Both paths free the block through Module1.Free; the flag only chooses which helper makes
        // the call.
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

    public unsafe SegmentNativeModel(Cnc.Tool.Applets.Observable.ISegment* p) => pPtr = Module1.Block<NativeLayouts.NativeSegment>(p);
    private unsafe void Delete() => Module1.Free(ref pPtr);
    private unsafe void DeleteFromFinalizer() => Module1.Free(ref pPtr);
}
