/*
 * Two handle classes, each owning one 16-byte block from Module1.Block whose first 8 bytes hold a
 * native pointer. NativeDesignerManager hands the designer manager pointer back out, and
 * NativeDesignerObserver swaps its observer target with reset. Both free their block through
 * Module1.Free on either Dispose path.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;
using Standard;

public sealed partial class NativeDesignerManager : IDisposable
{
    private unsafe OpaqueBlock16_19* pPtr;

    public unsafe IInsertDesignerManager* GetDesignerManager()
    {
        // Reads the held pointer from the first 8 bytes. After reset it is null, and it may only
        // be called before Dispose, since Dispose sets pPtr to null.
        IInsertDesignerManager* designerManagerPtr = *(IInsertDesignerManager**) this.pPtr;
        GC.KeepAlive(this);
        return designerManagerPtr;
    }

    [SpecialName]
    public unsafe IInsertDesignerManager* op_MemberSelection()
    {
        IInsertDesignerManager* designerManagerPtr = *(IInsertDesignerManager**) this.pPtr;
        GC.KeepAlive(this);
        return designerManagerPtr;
    }

    public unsafe void reset()
    {
        // Clears the held pointer but keeps the block; the object is released only if it belongs
        // to this layer and not to the host.
        Module1.Reset(this.pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
        // True and false both reach Module1.Free, so a repeated Dispose finds pPtr null and frees
        // nothing.
        if (A_0)
        {
            this.DestroyNative();
        }
        else
        {
            this.FinalizeNative();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe NativeDesignerManager(IInsertDesignerManager* p) => pPtr = Module1.Block<OpaqueBlock16_19>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

public sealed partial class NativeDesignerObserver : IDisposable
{
    private unsafe NativeBlock16N27* pPtr;

    public unsafe void reset(InsertDesignerObserverTarget* ptr)
    {
        // A different ptr is stored before the previous target is released, while passing the same
        // ptr again releases nothing.
        Module1.Replace(this.pPtr, ptr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
        if (A_0)
        {
            this.DestroyNative();
        }
        else
        {
            this.FinalizeNative();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe NativeDesignerObserver(InsertDesignerObserverTarget* p) => pPtr = Module1.Block<NativeBlock16N27>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
