/*
 * Owns a natively allocated block whose first slot holds an IResultMessage pointer. Both accessors
 * read that slot, reset hands the block to native code, and both Dispose paths free the block.
 */
using System;
using System.Runtime.ExceptionServices;

public sealed partial class NativeResultMessageHolder : IDisposable
{
    private unsafe Standard.OpaqueBlock16_32* pPtr;

    public unsafe IResultMessage* GetNativeMessage()
    {
        // Returns the pointer stored at the start of the block, not the block's own address.
        return *(IResultMessage**)pPtr;
    }

    public unsafe IResultMessage* op_MemberSelection()
    {
        return *(IResultMessage**)pPtr;
    }

    public unsafe void reset()
    {
        NativeMethods.ResetResultMessage(pPtr);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseOnDispose();
        }
        else
        {
            // The finalizer path frees the block with the same call as the explicit path.
            ReleaseOnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public unsafe NativeResultMessageHolder(IResultMessage* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_32>(p);
    private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
    private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
