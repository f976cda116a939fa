/*
 * Wraps native blocks for a measurement filter model and for its observer, so managed code can
 * hold them and release them either by Dispose or by the finalizer. Each handle stores one block
 * pointer that Module1.Block makes from the pointer it is given. The filter handle reads the model
 * pointer back from the first eight bytes of its block, while reset and both release paths pass
 * the stored pointer on to Module1. MeasurementFilterModelBase creates one of each in its
 * constructor and disposes the observer before the model handle.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class MeasurementFilterHandle : IDisposable
{
    private unsafe NativeLayouts.MeasurementFilterNative* pPtr;

    public unsafe Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter* GetFilter()
    {
        // The first eight bytes of the block hold the filter interface pointer, which is read as a
        // long and cast back.
        Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter* tmp = (Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter*)(*(long*)pPtr);
        // Keeps the handle reachable until the read is done, so the finalizer cannot free the
        // block while pPtr is being dereferenced.
        System.GC.KeepAlive(this);
        return tmp;
    }

    public unsafe Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter* op_MemberSelection()
    {
        // Reads the same slot as GetFilter and returns the same pointer.
        Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter* tmp = (Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter*)(*(long*)pPtr);
        System.GC.KeepAlive(this);
        return tmp;
    }
    public unsafe void reset()
    {
        global::Module1.Reset(pPtr);
        System.GC.KeepAlive(this);
    }
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DisposeMulti();
        else
            FinalizeMulti();
    }

    /// <summary>
    /// Runs only if Dispose has not already run, because Dispose suppresses finalization.
    /// </summary>
    ~MeasurementFilterHandle()
    {
        Dispose(false);
    }
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
        System.GC.KeepAlive(this);
    }

    public unsafe MeasurementFilterHandle(Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter* p) => pPtr = Module1.Block<NativeLayouts.MeasurementFilterNative>(p);
    private unsafe void DisposeMulti() => Module1.Free(ref pPtr);
    private unsafe void FinalizeMulti() => Module1.Free(ref pPtr);
}

public sealed partial class MeasurementFilterObserverHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int052* pPtr;

    public unsafe void reset()
    {
        global::Module1.Reset(pPtr);
        System.GC.KeepAlive(this);
    }
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DisposeMulti();
        else
            FinalizeMulti();
    }
    ~MeasurementFilterObserverHandle()
    {
        Dispose(false);
    }
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
        System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Takes the untyped pointer that Module1.Observe returns in MeasurementFilterModelBase's
    /// constructor.
    /// </summary>
    public unsafe MeasurementFilterObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int052>(p);
    private unsafe void DisposeMulti() => Module1.Free(ref pPtr);
    private unsafe void FinalizeMulti() => Module1.Free(ref pPtr);
}
