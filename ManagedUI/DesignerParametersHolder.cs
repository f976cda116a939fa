/*
 * Keeps an IDesignerParameters pointer in a native block obtained from Module1.Block in the
 * constructor and passed to Module1.Free on either dispose path, with GetDesignerParameters and
 * op_MemberSelection both reading it back from the start of the block.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

public sealed unsafe partial class DesignerParametersHolder : IDisposable
{
    private Standard.OpaqueBlock16_10* pPtr;

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            __dispose();
        else
            __finalize();
        return;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
        return;
    }

    public IDesignerParameters* GetDesignerParameters()
    {
        // pPtr is dereferenced unchecked, so it must point to a valid block.
        var result_ = *(IDesignerParameters**)pPtr;
        GC.KeepAlive(this);
        return result_;
    }

    [SpecialName]
    public IDesignerParameters* op_MemberSelection()
    {
        var result_ = *(IDesignerParameters**)pPtr;
        GC.KeepAlive(this);
        return result_;
    }

    public void reset()
    {
        // Does not free the block; Dispose still passes it to Module1.Free afterwards.
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
        return;
    }

    public unsafe DesignerParametersHolder(IDesignerParameters* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_10>(p);
    private unsafe void __dispose() => Module1.Free(ref pPtr);
    private unsafe void __finalize() => Module1.Free(ref pPtr);
}
