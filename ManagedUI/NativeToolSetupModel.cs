/*
 * Owns a native block built by Module1.Block from the IToolSetup pointer given to the constructor;
 * the interface pointer sits in the block's first word. GetToolSetup and op_MemberSelection both
 * read that word, reset hands the block to Module1.ResetToolSetupPointer, and both disposal paths
 * free it through Module1.Free. ToolSetupModelBase resets this holder when it releases and
 * disposes it last.
 */
#pragma warning disable 0436, 0628, 1591

/// <summary>
/// Owns the native pointer that holds the tool setup model.
/// </summary>
public sealed partial class NativeToolSetupModel : global::System.IDisposable
{
    private unsafe global::NativeLayouts.Block16Pub10* pPtr;

    public unsafe global::IToolSetup* GetToolSetup()
    {
        // Dereferences the block, so call it only before Dispose frees it.
        global::IToolSetup* toolSetup = *(global::IToolSetup**)pPtr;
        global::System.GC.KeepAlive(this);
        return toolSetup;
    }

    public unsafe global::IToolSetup* op_MemberSelection()
    {
        global::IToolSetup* toolSetup = *(global::IToolSetup**)pPtr;
        global::System.GC.KeepAlive(this);
        return toolSetup;
    }

    public unsafe void reset()
    {
        Module1.ResetToolSetupPointer(pPtr);
        global::System.GC.KeepAlive(this);
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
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
        global::System.GC.SuppressFinalize(this);
        global::System.GC.KeepAlive(this);
    }

    public unsafe NativeToolSetupModel(global::IToolSetup* p) => pPtr = Module1.Block<global::NativeLayouts.Block16Pub10>(p);
    private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
    private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
