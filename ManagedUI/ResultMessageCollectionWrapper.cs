/*
 * Two holders each own a pointer to a 16-byte native block whose first slot holds the wrapped
 * pointer. GetPointer, GetObserverHandle and op_MemberSelection read that slot back.
 * NativeResultMessageWrapping allocates its block and constructs it from a NativeValue64*, while
 * NativeResultCollectionObserver takes its block from Module1.Block. reset hands the block to
 * Module1.Reset, and both Dispose paths free it through Module1.Free.
 */
using System.Xml.Serialization;
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using NativeLayouts;
using ManagedUI.Interop;

public sealed partial class NativeResultMessageWrapping : IDisposable
{
    private unsafe Block16Int105* pPtr;

    public unsafe NativeResultMessageWrapping(NativeValue64* value)
    {
        // Stays false only if Construct throws, and then the finally block frees the 16-byte block.
        bool allocated = false;
        Block16Int105* resultPtr;
        // allocate storage for the wrapped native value
        Block16Int105* pTempPtr = (Block16Int105*)global::Module1.AllocateMemory(16ul);
        try
        {
            // When allocation returns null, nothing is constructed. allocated is still set so the
            // finally block does not delete a null block, and pPtr ends up null.
            if (pTempPtr != null)
            {
                resultPtr = global::Module1.Construct(pTempPtr, value);
                allocated = true;
            }
            else
            {
                resultPtr = null;
                allocated = true;
            }
        }
        finally
        {
            if (!allocated)
            {
                global::Module1.delete((void*)pTempPtr, 16ul);
            }
        }
        // This line runs only if the try finishes, so a throwing Construct leaves pPtr unassigned.
        pPtr = resultPtr;
    }

    public unsafe NativeValue64* GetPointer()
    {
        // Returns the pointer stored at the start of the block, not the block's own address.
        return *(NativeValue64**)pPtr;
    }

    public unsafe void reset()
    {
        global::Module1.Reset(pPtr);
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Both branches free the block the same way through Module1.Free.
        if (disposing)
        {
            DestroyPointer();
        }
        else
        {
            FinalizePointer();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private unsafe void DestroyPointer() => Module1.Free(ref pPtr);
    private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}

public sealed partial class NativeResultCollectionObserver : IDisposable
{
    private unsafe Block16Int007* pPtr;

    /// <summary>
    /// ResultMessageCollection reads this slot to decide whether to pass on change events, and
    /// reads the same pointer through op_MemberSelection to pass to Release.
    /// </summary>
    public unsafe ManagedUI.Interop.NativeResultCollection* GetObserverHandle()
    {
        return *(ManagedUI.Interop.NativeResultCollection**)pPtr;
    }

    public unsafe ManagedUI.Interop.NativeResultCollection* op_MemberSelection()
    {
        return *(ManagedUI.Interop.NativeResultCollection**)pPtr;
    }

    public unsafe void reset()
    {
        global::Module1.Reset(pPtr);
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyPointer();
        }
        else
        {
            FinalizePointer();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public unsafe NativeResultCollectionObserver(ManagedUI.Interop.NativeResultCollection* p) => pPtr = Module1.Block<Block16Int007>(p);
    private unsafe void DestroyPointer() => Module1.Free(ref pPtr);
    private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}
