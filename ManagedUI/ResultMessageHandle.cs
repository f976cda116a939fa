/*
 * Owns a native block built from an IResultMessage pointer. The constructor stores what
 * Module1.Block returns, and get and op_MemberSelection both read the message pointer from the
 * block's first slot. reset hands the block to Module1.Reset, and both Dispose paths pass the
 * field by reference to Module1.Free.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

public sealed partial class ResultMessageHandle : IDisposable
{
    private unsafe NativeLayouts.bjs* pPtr;

    public unsafe IResultMessage* get()
    {
        // One dereference of the block yields the stored interface pointer; KeepAlive keeps this
        // handle reachable until the read is done.
        IResultMessage* result = *(IResultMessage**)pPtr;
        GC.KeepAlive(this);
        return result;
    }

    [SpecialName]
    public unsafe IResultMessage* op_MemberSelection()
    {
        IResultMessage* result = *(IResultMessage**)pPtr;
        GC.KeepAlive(this);
        return result;
    }

    public unsafe void reset()
    {
        Module1.Reset((NativeLayouts.bjs*)pPtr);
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

    public unsafe ResultMessageHandle(IResultMessage* p) => pPtr = Module1.Block<NativeLayouts.bjs>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
