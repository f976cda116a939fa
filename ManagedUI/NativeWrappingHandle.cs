/*
 * Allocates a 16-byte native block, constructs a wrapping handle in it around a wrapped proxy, and
 * later reads the proxy back or releases the block. Construction is done step by step here so the
 * allocation is deleted if constructing the handle throws.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeWrappingHandle : IDisposable
{
    unsafe NativeLayouts.Block16Int107* pPtr;

    public unsafe NativeWrappingHandle(NativeLayouts.NativeWrappedProxy* wrapped)
    {
        var block = (NativeLayouts.Block16Int107*)Module1.AllocateMemory(16ul);
        bool constructed = false;
        NativeLayouts.Block16Int107* handle;
        try
        {
            // A failed allocation yields a null handle without calling the constructor.
            handle = block != null ? Module1.ConstructWrappingHandle(block, wrapped) : null;
            constructed = true;
        }
        finally
        {
            // constructed stays false only when ConstructWrappingHandle throws; the block is then
            // deleted and the exception propagates.
            if (!constructed)
            {
                Module1.@delete(block, 16ul);
            }
        }
        pPtr = handle;
    }

    public unsafe NativeLayouts.NativeWrappedProxy* GetNativeWrapped()
    {
        var wrapped = *(NativeLayouts.NativeWrappedProxy**)pPtr;
        GC.KeepAlive(this);
        return wrapped;
    }

    public unsafe void reset()
    {
        Module1.ResetWrappingHandle(pPtr);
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

    private unsafe void DisposeManaged() => Module1.Free(ref pPtr);
    private unsafe void DisposeNative() => Module1.Free(ref pPtr);
}
