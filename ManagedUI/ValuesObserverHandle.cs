/*
 * Keeps a block that Module1.Block makes for a native values collection. op_MemberSelection reads
 * the collection pointer stored at the start of the block, reset hands the block to
 * Module1.ResetValuesObserver, and both dispose paths free it through Module1.Free.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using NativeLayouts;

public sealed partial class ValuesObserverHandle:IDisposable
{
    private unsafe Block16Int030* pPtr;

    [SpecialName]
    public unsafe NativeValuesCollection* op_MemberSelection()
    {
        NativeValuesCollection* pointer=*(NativeValuesCollection**)pPtr;
        GC.KeepAlive(this);
        return pointer;
    }

    public unsafe void reset()
    {
        Module1.ResetValuesObserver(pPtr);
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
        // SuppressFinalize follows Dispose(true), and KeepAlive keeps the handle reachable until
        // both calls have run.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe ValuesObserverHandle(NativeValuesCollection* p) => pPtr = Module1.Block<Block16Int030>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}
