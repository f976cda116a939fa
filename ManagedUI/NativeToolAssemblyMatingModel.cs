/*
 * Owns a native block allocated by Module1.Block from the pointer given to the constructor; the
 * interface pointer is read from the block's first word. Both accessors return that word, reset
 * passes the block to Module1.ResetToolAssemblyMatingPointer, and both disposal paths free it
 * through Module1.Free.
 */
#pragma warning disable 0436, 0628, 1591

/// <summary>
/// Owns the native pointer that holds the tool assembly mating model.
/// </summary>
public sealed partial class NativeToolAssemblyMatingModel : global::System.IDisposable
{
    private unsafe global::NativeLayouts.Block16Pub03* pPtr;

    public unsafe global::IToolAssemblyMating* GetToolAssemblyMating()
    {
        // Dereferences the block, so it must not be called after Dispose has freed it.
        global::IToolAssemblyMating* toolAssemblyMating = *(global::IToolAssemblyMating**)pPtr;
        global::System.GC.KeepAlive(this);
        return toolAssemblyMating;
    }

    public unsafe global::IToolAssemblyMating* op_MemberSelection()
    {
        global::IToolAssemblyMating* toolAssemblyMating = *(global::IToolAssemblyMating**)pPtr;
        global::System.GC.KeepAlive(this);
        return toolAssemblyMating;
    }

    public unsafe void reset()
    {
        Module1.ResetToolAssemblyMatingPointer(pPtr);
        global::System.GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
        // Disposing and finalizing take the same Free call; only the entry point differs.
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
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }

    public unsafe NativeToolAssemblyMatingModel(global::IToolAssemblyMating* p) => pPtr = Module1.Block<global::NativeLayouts.Block16Pub03>(p);
    private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
    private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
