/*
 * Holds a native block, built by Module1 from an IToolAssemblyConnection pointer, and hands that
 * pointer back on request. NativeViewModelBase2 reads it through GetNativeModel for RawNativeModel
 * and disposes this handle last in its own Dispose.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeModelHandle2 : IDisposable
{
    unsafe NativeLayouts.Block16Pub02* pPtr;

    public unsafe IToolAssemblyConnection* GetNativeModel()
    {
        // GetNativeModel and op_MemberSelection read the same first slot of the block and return
        // identical results.
        var nativeModel = *(IToolAssemblyConnection**)pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public unsafe IToolAssemblyConnection* op_MemberSelection()
    {
        var nativeModel = *(IToolAssemblyConnection**)pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public unsafe void reset()
    {
        // Module1 receives the block itself, not the model pointer.
        Module1.ResetModelHandle(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions()]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
    {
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

    public unsafe NativeModelHandle2(IToolAssemblyConnection* p) => pPtr = Module1.Block<NativeLayouts.Block16Pub02>(p);
    private unsafe void DisposeManaged() => Module1.Free(ref pPtr);
    private unsafe void DisposeNative() => Module1.Free(ref pPtr);
}
