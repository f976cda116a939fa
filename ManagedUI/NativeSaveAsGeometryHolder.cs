/*
 * Owns a natively allocated block whose first slot holds an ISaveAsGeometryManager pointer.
 * GetNativeManager and op_MemberSelection both read that slot, reset hands the block to native
 * code, and both Dispose paths free it.
 */
using System;
using System.Runtime.ExceptionServices;

public sealed partial class NativeSaveAsGeometryHolder : IDisposable
{
    private unsafe Standard.OpaqueBlock16_34* pPtr;

    public unsafe ISaveAsGeometryManager* GetNativeManager()
    {
        // Returns the pointer stored at the start of the block, not the block's own address.
        return *(ISaveAsGeometryManager**)pPtr;
    }

    public unsafe ISaveAsGeometryManager* op_MemberSelection()
    {
        return *(ISaveAsGeometryManager**)pPtr;
    }

    public unsafe void reset()
    {
        NativeMethods.ResetSaveAsGeometryManager(pPtr);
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
            ReleaseOnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public unsafe NativeSaveAsGeometryHolder(ISaveAsGeometryManager* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_34>(p);
    private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
    private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
