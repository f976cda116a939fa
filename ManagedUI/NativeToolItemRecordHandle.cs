/*
 * Keeps a native block made from a tool item record pointer and reads that pointer back from the
 * start of the block. The base view model reads its record through this handle, calls reset when
 * it releases the record, and then disposes it.
 */
using System;
using System.Runtime.ExceptionServices;
using NativeLayouts;

/// <summary>
/// Owns the native pointer to a tool item record.
/// </summary>
public sealed unsafe partial class NativeToolItemRecordHandle : IDisposable
{
    private Block16Pub09* pPtr;

    /// <summary>
    /// Gets the native tool item record held by this handle.
    /// </summary>
    public IToolItemRecord* GetToolItemPointer()
    {
        // GC.KeepAlive keeps this handle reachable until the pointer has been read from its block.
        IToolItemRecord* record = *(IToolItemRecord**)pPtr;
        GC.KeepAlive(this);
        return record;
    }

    public IToolItemRecord* op_MemberSelection()
    {
        IToolItemRecord* record = *(IToolItemRecord**)pPtr;
        GC.KeepAlive(this);
        return record;
    }

    public void reset()
    {
        NativeMethods.ResetToolItemRecordHandle(pPtr);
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

    public unsafe NativeToolItemRecordHandle(IToolItemRecord* p) => pPtr = Module1.Block<Block16Pub09>(p);
    private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
    private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
