/*
 * Owns a native block built from an ISaveToLibraryManager pointer. The constructor stores what
 * Module1.Block returns, and GetSaveToLibraryManager and op_MemberSelection both read the manager
 * pointer from the block's first slot. reset hands the block to Module1.Reset, and both Dispose
 * paths pass the field by reference to Module1.Free.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

public sealed partial class SaveToLibraryManagerHandle : IDisposable
{
    private unsafe NativeLayouts.bkg* pPtr;

    public unsafe ISaveToLibraryManager* GetSaveToLibraryManager()
    {
        // Reads through pPtr, so the constructor must have stored a non-null block; KeepAlive
        // holds this handle reachable until the read is done.
        ISaveToLibraryManager* result = *(ISaveToLibraryManager**)pPtr;
        GC.KeepAlive(this);
        return result;
    }

    [SpecialName]
    public unsafe ISaveToLibraryManager* op_MemberSelection()
    {
        ISaveToLibraryManager* result = *(ISaveToLibraryManager**)pPtr;
        GC.KeepAlive(this);
        return result;
    }

    public unsafe void reset()
    {
        Module1.Reset((NativeLayouts.bkg*)pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
            return;
        }
        FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe SaveToLibraryManagerHandle(ISaveToLibraryManager* p) => pPtr = Module1.Block<NativeLayouts.bkg>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
