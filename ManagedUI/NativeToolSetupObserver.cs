/*
 * Owns a native block built by Module1.Block from the observer pointer given to the constructor.
 * ToolSetupModelBase keeps one of these for its host change registration and disposes it before
 * the model holder. reset hands the block to Module1.ResetToolSetupObserverPointer, and both
 * disposal paths free it through Module1.Free.
 */
#pragma warning disable 0436, 0628, 1591

/// <summary>
/// Owns the native pointer that holds the tool setup observer.
/// </summary>
public sealed partial class NativeToolSetupObserver : global::System.IDisposable
{
    private unsafe global::NativeLayouts.Block16Int092* pPtr;

    public unsafe void reset()
    {
        Module1.ResetToolSetupObserverPointer(pPtr);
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

    public unsafe NativeToolSetupObserver(void* p) => pPtr = Module1.Block<global::NativeLayouts.Block16Int092>(p);
    private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
    private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
