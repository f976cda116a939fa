/*
 * Owns a native block allocated from a model record pointer for an observer. reset hands the block
 * and a new record pointer to native code, and both disposal paths free the block through
 * Module1.Free.
 */
using ManagedUI.Interop;

using PelroLin.Interop;

using Standard;

using System;

using System.Runtime.CompilerServices;

using System.Runtime.ExceptionServices;


using System.Security;

#nullable enable

public sealed partial class ToolItemRecordObserverHandle : IDisposable
{
    private unsafe NativeBlock16N45* pPtr;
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

    /// <summary>
    /// KeepAlive keeps this handle reachable until the native reset returns, because the block
    /// passed to it belongs to this object.
    /// </summary>
    public unsafe void reset(NativeModelRecord* ptr)
    {
        global::NativeModule.ResetModelObserverHandle(pPtr, ptr);
        GC.KeepAlive(this);
    }

    public unsafe ToolItemRecordObserverHandle(NativeModelRecord* p) => pPtr = Module1.Block<NativeBlock16N45>(p);
    private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
    private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
