/*
 * Owns a native block allocated from an importer record pointer and lets the caller reset the
 * observer it holds. Explicit disposal and the non-disposing path both free the same block through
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

public sealed partial class NativeImporterObserverHandle : IDisposable
{
    private unsafe NativeBlock16N44* pPtr;
    /// <summary>
    /// Passes the block and a new record pointer to the native reset; KeepAlive keeps this handle
    /// reachable until that call returns.
    /// </summary>
    public unsafe void reset(NativeImporterRecord* ptr)
    {
        global::NativeModule.ResetImporterObserverHandle(pPtr, ptr);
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

    public unsafe NativeImporterObserverHandle(NativeImporterRecord* p) => pPtr = Module1.Block<NativeBlock16N44>(p);
    private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
    private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
