/*
 * Two sealed handles each own a native block holding one pointer, a designer manager or a tree
 * item observer, and release it through Module1.
 */
#nullable disable
public sealed unsafe partial class DesignerManagerHandle : global::System.IDisposable
{
    private global::Standard.NativeBlock16N05* pPtr;

    /// <summary>
    /// Reads the manager pointer stored in the block; op_MemberSelection returns the same value.
    /// </summary>
    public global::IToolDesignerManager* GetPointer()
    {
        var __ptr = *(global::IToolDesignerManager**) pPtr;
        global::System.GC.KeepAlive(this);
        return __ptr;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public global::IToolDesignerManager* op_MemberSelection()
    {
        var __ptr = *(global::IToolDesignerManager**) pPtr;
        global::System.GC.KeepAlive(this);
        return __ptr;
    }

    public void reset()
    {
        // Resets the pointer inside the block through Module1 without changing pPtr.
        global::Module1.ResetDesignerManagerPointer(pPtr);
        global::System.GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
    {
        if (A_0) {
            Dealloc();
        }
        else {
            FinalizeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Module1.Block wraps p in a new block, so the handle owns that block from construction on.
    /// </summary>
    public unsafe DesignerManagerHandle(global::IToolDesignerManager* p) => pPtr = Module1.Block<global::Standard.NativeBlock16N05>(p);
    /// <summary>
    /// Both release paths call Module1.Free on the same field, so explicit disposal and the
    /// finalizer-side path free the block the same way.
    /// </summary>
    private unsafe void Dealloc() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
public sealed unsafe partial class TreeItemObserverHandle : global::System.IDisposable
{
    private global::Standard.NativeBlock16N43* pPtr;

    public void reset(global::ManagedUI.Interop.NativeTreeItemObserver* ptr)
    {
        // Swaps the observer held in the block for ptr; the block itself stays the same.
        global::Module1.ResetTreeItemObserverPointer(pPtr, ptr);
        global::System.GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
    {
        if (A_0) {
            Dealloc();
        }
        else {
            FinalizeNative();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }

    /// <summary>
    /// Built like DesignerManagerHandle: the block is created around p and freed by either release
    /// path.
    /// </summary>
    public unsafe TreeItemObserverHandle(global::ManagedUI.Interop.NativeTreeItemObserver* p) => pPtr = Module1.Block<global::Standard.NativeBlock16N43>(p);
    private unsafe void Dealloc() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
