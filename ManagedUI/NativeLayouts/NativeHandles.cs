/*
 * Wraps native pointers in sealed managed handles that each own a native block: the constructor
 * gets the block from Module1.Block for the pointer it is given, and both dispose paths free it
 * through Module1.Free. Handles over interface pointers read the interface back from the start of
 * that block, and every handle forwards reset to its own NativeMethods entry. Each call that
 * touches the block ends with GC.KeepAlive, so the handle stays reachable until the native work
 * has returned.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

namespace NativeLayouts
{
    #region native definitions
    //----------------------------------------------------------------------
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [NativeCppClass]
    [UnsafeValueType]
    public struct NativeBlock642
    {
        /// <summary>
        /// Only this eight-byte field is declared; the Size of 64 in StructLayout pads the struct
        /// so its managed size is 64 bytes, not eight.
        /// </summary>
        private long m_Storage;

        //----------------------------------------------------------------------
        [SpecialName]
        public static unsafe void DestroyNative(NativeBlock642* block)
        {
            // Forwards straight to NativeMethods; nothing managed is released here.
            NativeMethods.DestroyNativeBlock642(block);
        }
    }
    #endregion
}

sealed public unsafe partial class HolderDesignerManagerHandle: IDisposable
{
    /// <summary>
    /// Set only by the constructor; Module1.Free receives it by reference, so the call can change
    /// it.
    /// </summary>
    private NativeLayouts.HolderDesignerManagerPointer* pPtr;

    public IHolderDesignerManager* GetManager()
    {
        // Treats the first pointer-sized slot of the block as the stored interface pointer and
        // returns it without any check.
        IHolderDesignerManager* result = *(IHolderDesignerManager**) pPtr;
        GC.KeepAlive(this);
        return result;
    }

    //----------------------------------------------------------------------
    [SpecialName]
    public IHolderDesignerManager* op_MemberSelection()
    {
        // Same read as GetManager, exposed under the special name.
        IHolderDesignerManager* result = *(IHolderDesignerManager**) pPtr;
        GC.KeepAlive(this);
        return result;
    }

    //----------------------------------------------------------------------
    public void reset()
    {
        // pPtr is passed by value, so it is unchanged here and Dispose still hands it to
        // Module1.Free.
        NativeMethods.ResetHolderDesignerManagerPointer(pPtr);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Both branches end in the same Module1.Free call, so explicit disposal and finalization
    /// release the block the same way.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyOnDispose();
        }
        else
        {
            DestroyOnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Whatever Module1.Block returns for the given pointer becomes the block this handle owns.
    /// </summary>
    public unsafe HolderDesignerManagerHandle(IHolderDesignerManager* p) => pPtr = Module1.Block<NativeLayouts.HolderDesignerManagerPointer>(p);
    private unsafe void DestroyOnDispose() => Module1.Free(ref pPtr);
    private unsafe void DestroyOnFinalize() => Module1.Free(ref pPtr);
}

sealed public unsafe partial class NativeResettableHandle: IDisposable
{
    /// <summary>
    /// Takes an untyped pointer and offers only reset and disposal; there is no getter for what the
    /// block holds.
    /// </summary>
    private NativeLayouts.Block16Int066* pPtr;

    public void reset()
    {
        NativeMethods.ResetBlock16Int066(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyOnDispose();
        }
        else
        {
            DestroyOnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Same construction as the typed handles, from a void pointer.
    /// </summary>
    public unsafe NativeResettableHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int066>(p);
    private unsafe void DestroyOnDispose() => Module1.Free(ref pPtr);
    private unsafe void DestroyOnFinalize() => Module1.Free(ref pPtr);
}

sealed public unsafe partial class InsertDefinitionReferenceHandle: IDisposable
{
    private NativeLayouts.InsertDefinitionReferencePointer* pPtr;

    /// <summary>
    /// NativeBackedViewModel.RawNativeModel reads the model through this getter.
    /// </summary>
    public IInsertDefinitionReference* GetModel()
    {
        IInsertDefinitionReference* result = *(IInsertDefinitionReference**) pPtr;
        GC.KeepAlive(this);
        return result;
    }

    //----------------------------------------------------------------------
    [SpecialName]
    public IInsertDefinitionReference* op_MemberSelection()
    {
        IInsertDefinitionReference* result = *(IInsertDefinitionReference**) pPtr;
        GC.KeepAlive(this);
        return result;
    }

    //----------------------------------------------------------------------
    public void reset()
    {
        NativeMethods.ResetInsertDefinitionReferencePointer(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyOnDispose();
        }
        else
        {
            DestroyOnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe InsertDefinitionReferenceHandle(IInsertDefinitionReference* p) => pPtr = Module1.Block<NativeLayouts.InsertDefinitionReferencePointer>(p);
    private unsafe void DestroyOnDispose() => Module1.Free(ref pPtr);
    private unsafe void DestroyOnFinalize() => Module1.Free(ref pPtr);
}

sealed public unsafe partial class NativeModelObserverHandle: IDisposable
{
    /// <summary>
    /// NativeBackedViewModel creates this handle from the value returned by Module1.Observe and
    /// disposes it after its own members and model reset in Dispose.
    /// </summary>
    private NativeLayouts.Block16Int069* pPtr;

    public void reset()
    {
        NativeMethods.ResetBlock16Int069(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyOnDispose();
        }
        else
        {
            DestroyOnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The untyped pointer comes straight from the caller; nothing here checks it.
    /// </summary>
    public unsafe NativeModelObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int069>(p);
    private unsafe void DestroyOnDispose() => Module1.Free(ref pPtr);
    private unsafe void DestroyOnFinalize() => Module1.Free(ref pPtr);
}
