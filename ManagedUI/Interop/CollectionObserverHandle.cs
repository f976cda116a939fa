/*
 * Owns a native block built from an InsertDefinitionCollectionObserver pointer. The constructor
 * stores what Module1.Block returns, and get and op_MemberSelection both read the observer pointer
 * from the block's first slot. reset hands the block to Module1.Reset, and Dispose(true) and
 * Dispose(false) both end in Module1.Free on the field.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace ManagedUI.Interop;

public sealed partial class CollectionObserverHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int005* pPtr;

    public unsafe ManagedUI.Interop.InsertDefinitionCollectionObserver* get()
    {
        // Reads through pPtr, so the constructor must have stored a non-null block; KeepAlive then
        // holds this handle reachable until the read is done.
        ManagedUI.Interop.InsertDefinitionCollectionObserver* result = *(ManagedUI.Interop.InsertDefinitionCollectionObserver**)pPtr;
        GC.KeepAlive(this);
        return result;
    }

    [SpecialName]
    public unsafe ManagedUI.Interop.InsertDefinitionCollectionObserver* op_MemberSelection()
    {
        ManagedUI.Interop.InsertDefinitionCollectionObserver* result = *(ManagedUI.Interop.InsertDefinitionCollectionObserver**)pPtr;
        GC.KeepAlive(this);
        return result;
    }

    public unsafe void reset()
    {
        Module1.Reset((NativeLayouts.Block16Int005*)pPtr);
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

    public unsafe CollectionObserverHandle(ManagedUI.Interop.InsertDefinitionCollectionObserver* p) => pPtr = Module1.Block<NativeLayouts.Block16Int005>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
