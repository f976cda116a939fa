/*
 * Holds a native block, built by Module1 from a collection proxy observer pointer, and reads that
 * pointer back out of it. NativeObservableCollection detaches through op_MemberSelection, then
 * calls reset, and stops raising change notifications once GetNativeCollection returns null.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeCollectionObserver : IDisposable
{
    unsafe NativeLayouts.Block16Int015* pPtr;

    public unsafe ManagedUI.Interop.NativeCollectionProxyObserver* GetNativeCollection()
    {
        // Reads the pointer stored at the start of the block, so this is only valid while the
        // block has not been freed by Dispose.
        var observer = *(ManagedUI.Interop.NativeCollectionProxyObserver**)pPtr;
        // Keeps this object reachable until the read is done.
        GC.KeepAlive(this);
        return observer;
    }

    public unsafe ManagedUI.Interop.NativeCollectionProxyObserver* op_MemberSelection()
    {
        var observer = *(ManagedUI.Interop.NativeCollectionProxyObserver**)pPtr;
        GC.KeepAlive(this);
        return observer;
    }

    public unsafe void reset()
    {
        Module1.ResetCollectionObserver(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions()]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
    {
        // Both branches end in the same Module1.Free call on the block.
        if (disposing)
        {
            DisposeManaged();
        }
        else
        {
            DisposeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe NativeCollectionObserver(ManagedUI.Interop.NativeCollectionProxyObserver* p) => pPtr = Module1.Block<NativeLayouts.Block16Int015>(p);
    private unsafe void DisposeManaged() => Module1.Free(ref pPtr);
    private unsafe void DisposeNative() => Module1.Free(ref pPtr);
}
