/*
 * Wraps native pointers in two disposable classes, each keeping one native block that the
 * constructor gets from Module1.Block and that either dispose path passes to Module1.Free. The
 * holder reads its ICatalogItemReference pointer back from the start of the block and can ask
 * Module1.Reset to reset it; the observer instead hands a new target to Module1.Replace. The
 * public methods other than the constructors end with GC.KeepAlive(this), so the instance stays
 * reachable until the native call has returned.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

public sealed unsafe partial class CatalogItemReferenceHolder : IDisposable
{
    private Standard.OpaqueBlock16_06* pPtr;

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

    public ICatalogItemReference* GetCatalogItemReference()
    {
        // pPtr is dereferenced without a check, so it must point to a valid block when this is
        // called.
        var result_ = *(ICatalogItemReference**)pPtr;
        GC.KeepAlive(this);
        return result_;
    }

    /// <summary>
    /// Returns the same pointer as GetCatalogItemReference; the SpecialName flag lets languages
    /// that map op_MemberSelection to -&gt; use it as that operator.
    /// </summary>
    [SpecialName]
    public ICatalogItemReference* op_MemberSelection()
    {
        var result_ = *(ICatalogItemReference**)pPtr;
        GC.KeepAlive(this);
        return result_;
    }

    public void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
        return;
    }

    public unsafe CatalogItemReferenceHolder(ICatalogItemReference* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_06>(p);
    private unsafe void __dispose() => Module1.Free(ref pPtr);
    private unsafe void __finalize() => Module1.Free(ref pPtr);
}

public sealed unsafe partial class CatalogItemReferenceObserver : IDisposable
{
    private Standard.NativeBlock16N19* pPtr;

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

    public void reset(ManagedUI.Interop.CatalogItemReferenceObserverTarget* ptr)
    {
        Module1.Replace(pPtr, ptr);
        GC.KeepAlive(this);
        return;
    }

    public unsafe CatalogItemReferenceObserver(ManagedUI.Interop.CatalogItemReferenceObserverTarget* p) => pPtr = Module1.Block<Standard.NativeBlock16N19>(p);
    private unsafe void __dispose() => Module1.Free(ref pPtr);
    private unsafe void __finalize() => Module1.Free(ref pPtr);
}
