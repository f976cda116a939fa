/*
 * Owns a 16-byte native block built around a NativeBuffer64. The constructor allocates and
 * constructs the block, and get reads the buffer pointer from its first slot. reset passes the
 * block to Module1.Reset, and both Dispose paths pass the field by reference to Module1.Free.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

public sealed partial class WrappingHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int096* pPtr;

    /// <summary>
    /// Allocates a 16-byte native block and builds it around the buffer t. If Construct throws, the
    /// finally frees the block so it does not leak.
    /// </summary>
    public unsafe WrappingHandle(NativeLayouts.NativeBuffer64* t)
    {
        NativeLayouts.Block16Int096* ptr = (NativeLayouts.Block16Int096*)Module1.AllocateMemory(16uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                ptr = Module1.Construct(ptr, t);
                flag = true;
            }
            else
            {
                // A failed allocation leaves pPtr null, and Construct is not called.
                ptr = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                // The size passed here must match the 16 bytes allocated above.
                Module1.delete(ptr, 16uL);
            }
        }
        pPtr = ptr;
    }

    public unsafe NativeLayouts.NativeBuffer64* get()
    {
        // Needs a non-null pPtr, which the constructor yields only when allocation succeeded.
        NativeLayouts.NativeBuffer64* result = *(NativeLayouts.NativeBuffer64**)pPtr;
        GC.KeepAlive(this);
        return result;
    }

    public unsafe void reset()
    {
        Module1.Reset((NativeLayouts.Block16Int096*)pPtr);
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

    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
