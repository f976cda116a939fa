/*
 * Owns a native block that Module1.Block builds for a NativeEnumValues pointer and hands back the
 * pointer held at the start of that block. reset passes the block to Module1.ResetEnumObserver
 * without freeing it. Dispose frees it through Module1.Free with either argument, passing the
 * field by reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using NativeLayouts;

public sealed partial class EnumObserverHandle:IDisposable
{
    private unsafe Block16Int027* pPtr;

    [SpecialName]
    public unsafe NativeEnumValues* op_MemberSelection()
    {
        // Reads the first pointer-sized value of the block. KeepAlive keeps this handle reachable
        // until that read is done.
        NativeEnumValues* pointer=*(NativeEnumValues**)pPtr;
        GC.KeepAlive(this);
        return pointer;
    }

    public unsafe void reset()
    {
        Module1.ResetEnumObserver(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe EnumObserverHandle(NativeEnumValues* p) => pPtr = Module1.Block<Block16Int027>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}
