/*
 * Holds the native tool list model and its observer for ToolListModelBase. Each is a block made by
 * Module1.Block and freed through Module1.Free on Dispose or, failing that, on finalization.
 * ToolListHandle reads the list interface pointer from the first eight bytes of its block, while
 * ToolListObserverHandle only keeps its block for reset and release. ToolListModelBase disposes
 * the observer before the list handle.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class ToolListHandle : IDisposable
{
    private unsafe NativeLayouts.ToolListNative* pPtr;

    public unsafe Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList* GetToolList()
    {
        // The first slot of the stored block is read as a 64-bit value and cast back to the tool
        // list interface pointer.
        Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList* tmp = (Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList*)(*(long*)pPtr);
        // Keeps the handle alive past the read, so its finalizer cannot free the block mid-read.
        System.GC.KeepAlive(this);
        return tmp;
    }

    public unsafe Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList* op_MemberSelection()
    {
        Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList* tmp = (Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList*)(*(long*)pPtr);
        System.GC.KeepAlive(this);
        return tmp;
    }
    public unsafe void reset()
    {
        // ToolListModelBase calls this while disposing, before Dispose frees the block.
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

    ~ToolListHandle()
    {
        Dispose(false);
    }
    public void Dispose()
    {
        Dispose(true);
        // Suppressing finalization stops the finalizer from calling Module1.Free again after
        // Dispose already has.
        System.GC.SuppressFinalize(this);
        System.GC.KeepAlive(this);
    }

    public unsafe ToolListHandle(Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList* p) => pPtr = Module1.Block<NativeLayouts.ToolListNative>(p);
    private unsafe void DisposeMulti() => Module1.Free(ref pPtr);
    private unsafe void FinalizeMulti() => Module1.Free(ref pPtr);
}

public sealed partial class ToolListObserverHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int053* pPtr;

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
    ~ToolListObserverHandle()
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
    /// Wraps the untyped pointer that Module1.Observe returns when ToolListModelBase registers
    /// RaisePropertyChanged.
    /// </summary>
    public unsafe ToolListObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int053>(p);
    private unsafe void DisposeMulti() => Module1.Free(ref pPtr);
    private unsafe void FinalizeMulti() => Module1.Free(ref pPtr);
}
