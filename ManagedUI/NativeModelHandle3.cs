/*
 * Keeps a native block made from a tool designer manager pointer and reads that pointer back from
 * the start of the block. The base view model reads its model through this handle, calls reset
 * when it releases the model, and then disposes it.
 */
using System;
using System.Runtime.ExceptionServices;
using NativeLayouts;

/// <summary>
/// Owns the native pointer to a tool designer manager model.
/// </summary>
public sealed unsafe partial class NativeModelHandle3 : IDisposable
{
    private Block16Pub07* pPtr;

    /// <summary>
    /// Gets the native model held by this handle.
    /// </summary>
    public IToolDesignerManager* GetModelPointer()
    {
        // GC.KeepAlive keeps this handle reachable until the pointer has been read from its block.
        IToolDesignerManager* model = *(IToolDesignerManager**)pPtr;
        GC.KeepAlive(this);
        return model;
    }

    public IToolDesignerManager* op_MemberSelection()
    {
        IToolDesignerManager* model = *(IToolDesignerManager**)pPtr;
        GC.KeepAlive(this);
        return model;
    }

    public void reset()
    {
        NativeMethods.ResetModelHandle(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        // Disposing and finalizing both free the block with the same call.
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

    public unsafe NativeModelHandle3(IToolDesignerManager* p) => pPtr = Module1.Block<Block16Pub07>(p);
    private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
    private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
