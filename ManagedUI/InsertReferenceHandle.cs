/*
 * Owns a native block built from an IInsertReference pointer and hands that pointer back. The
 * constructor stores the block that Module1.Block returns, and both getters read the pointer out
 * of the block's first slot. reset hands the block to Module1.Reset, and either Dispose path
 * passes the field by reference to Module1.Free.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

public sealed partial class InsertReferenceHandle : IDisposable
{
    private unsafe NativeLayouts.bil* pPtr;

    public unsafe IInsertReference* GetInsertReference()
    {
        // The block's first pointer-sized slot holds the interface pointer, so one dereference
        // yields it; KeepAlive keeps this handle reachable until the read is done.
        IInsertReference* result = *(IInsertReference**)pPtr;
        GC.KeepAlive(this);
        return result;
    }

    [SpecialName]
    public unsafe IInsertReference* op_MemberSelection()
    {
        IInsertReference* result = *(IInsertReference**)pPtr;
        GC.KeepAlive(this);
        return result;
    }

    public unsafe void reset()
    {
        Module1.Reset((NativeLayouts.bil*)pPtr);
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

    public unsafe InsertReferenceHandle(IInsertReference* p) => pPtr = Module1.Block<NativeLayouts.bil>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
