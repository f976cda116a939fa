/*
 * Gives an ICommonThreadingParameters pointer and an observer target each a disposable managed
 * wrapper around a native block made by Module1.Block in the constructor. Both dispose paths pass
 * the block to Module1.Free, so release happens the same way whether or not disposing is true. The
 * holder reads the wrapped pointer back from the first slot of its block and resets the block
 * through Module1.Reset, while the observer swaps in a new target through Module1.Replace.
 * GC.KeepAlive(this) closes each public method that touches the block, keeping the instance
 * reachable until the native call returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

public sealed unsafe partial class CommonThreadingParametersHolder : IDisposable
{
    private Standard.OpaqueBlock16_07* pPtr;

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

    public ICommonThreadingParameters* GetCommonThreadingParameters()
    {
        // The block's first pointer-sized slot is read as the wrapped pointer; pPtr is not checked
        // before this read.
        var result_ = *(ICommonThreadingParameters**)pPtr;
        GC.KeepAlive(this);
        return result_;
    }

    [SpecialName]
    public ICommonThreadingParameters* op_MemberSelection()
    {
        var result_ = *(ICommonThreadingParameters**)pPtr;
        GC.KeepAlive(this);
        return result_;
    }

    public void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
        return;
    }

    public unsafe CommonThreadingParametersHolder(ICommonThreadingParameters* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_07>(p);
    private unsafe void __dispose() => Module1.Free(ref pPtr);
    private unsafe void __finalize() => Module1.Free(ref pPtr);
}

public sealed unsafe partial class CommonThreadingParametersObserver : IDisposable
{
    private Standard.NativeBlock16N20* pPtr;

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

    /// <summary>
    /// The new target goes to Module1.Replace against the existing block; pPtr is passed by value,
    /// so this method cannot change which block the wrapper keeps.
    /// </summary>
    public void reset(ManagedUI.Interop.CommonThreadingParametersObserverTarget* ptr)
    {
        Module1.Replace(pPtr, ptr);
        GC.KeepAlive(this);
        return;
    }

    public unsafe CommonThreadingParametersObserver(ManagedUI.Interop.CommonThreadingParametersObserverTarget* p) => pPtr = Module1.Block<Standard.NativeBlock16N20>(p);
    private unsafe void __dispose() => Module1.Free(ref pPtr);
    private unsafe void __finalize() => Module1.Free(ref pPtr);
}
