/*
 * Holds a native block for a tool item record and reads the record pointer out of its first slot.
 * reset passes the block to native code, and Dispose(true) and the non-disposing path go to
 * separate teardown methods.
 */
using ManagedUI.Interop;

using PelroLin.Interop;

using Standard;

using System;

using System.Runtime.CompilerServices;

using System.Runtime.ExceptionServices;


using System.Security;

#nullable enable

public sealed partial class NativeToolItemRecordHandle : IDisposable
{
    private unsafe NativeBlock16N07* pPtr;
    public unsafe IToolItemRecord* GetRecord()
    {
        // Dereferences the block start as an IToolItemRecord pointer; KeepAlive keeps this handle
        // reachable until the value has been read.
        IToolItemRecord* record = *(IToolItemRecord**)pPtr;
        GC.KeepAlive(this);
        return record;
    }

    [SpecialName]
    public unsafe IToolItemRecord* op_MemberSelection()
    {
        IToolItemRecord* record = *(IToolItemRecord**)pPtr;
        GC.KeepAlive(this);
        return record;
    }

    public unsafe void reset()
    {
        global::NativeModule.ResetToolItemRecordHandle(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        if (disposing) {
            DestroyHandle();
        } else {
            FinalizeHandle();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
