/*
 * Eleven sealed handle classes each own one native block through the field pPtr and release it
 * through Module1. Wrapping handles allocate 16 bytes with Module1.AllocateMemory and fill them
 * with Module1.Construct from the caller's pointer. Observer handles instead keep the block that
 * Module1.Block<T> builds from the pointer they are given. GetPointer and op_MemberSelection read
 * the pointer stored in the first bytes of the block, so they need pPtr to point at a live block.
 * Every public member ends with GC.KeepAlive(this), and both Dispose paths end in Module1.Free(ref
 * pPtr).
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

/// <summary>Owns the native wrapping block of an integer value list.</summary>
public sealed partial class IntegerValueWrappingHandle : IDisposable
{
    /// <summary>
    /// Holds the block built in the constructor; it is null when AllocateMemory returned null.
    /// </summary>
    private unsafe NativeLayouts.Block16Int102* pPtr;

    /// <summary>
    /// IntegerValueList passes this value to Module1.ObserveItems, so the wrapping handle must
    /// exist before the observer handle is built.
    /// </summary>
    public unsafe NativeLayouts.MillDesignerRefE* GetPointer()
    {
        // The block is read as an array of pointers and only its first slot is returned, so this
        // needs a non-null block from the constructor.
        var pValue = *(NativeLayouts.MillDesignerRefE**)pPtr;
        // KeepAlive keeps the handle reachable until the read has finished, so the runtime cannot
        // collect it while its block is in use.
        GC.KeepAlive(this);
        return pValue;
    }

    /// <summary>
    /// Hands the block to Module1.Reset. The block pointer itself is kept, so GetPointer still reads
    /// from the same block afterwards.
    /// </summary>
    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Both branches release the block the same way, through Module1.Free on pPtr. The flag only
    /// picks the named step, and it is marshalled as a single byte.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    /// <summary>
    /// The public release path: it frees the native block, then asks the runtime not to call a
    /// finalizer for this object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// In the list classes, pValue comes from Module1.Wrap over the delegate that wraps each item.
    /// </summary>
    public unsafe IntegerValueWrappingHandle(NativeLayouts.MillDesignerRefE* pValue)
    {
        // Sixteen bytes are requested here, and the same size is passed to Module1.delete on
        // failure, so the two numbers must change together.
        var pBlock = (NativeLayouts.Block16Int102*)Module1.AllocateMemory(16ul);
        bool constructed = false;
        NativeLayouts.Block16Int102* pResult;
        try
        {
            // A null allocation is not treated as a failure. pResult becomes null, constructed is
            // still set, nothing is deleted, and pPtr ends up null.
            if (pBlock != null)
                pResult = Module1.Construct(pBlock, pValue);
            else
                pResult = null;
            // The flag is set only after initialisation returns. If Module1.Construct throws, the
            // finally block frees the 16 bytes before the exception propagates.
            constructed = true;
        }
        finally
        {
            // This branch runs only when Construct threw. On success, pPtr owns the block and
            // Module1.Free releases it later.
            if (!constructed)
                Module1.delete(pBlock, 16ul);
        }
        // The field is written only after the try/finally completes, so a throwing Construct never
        // leaves pPtr set to the freed block.
        pPtr = pResult;
    }

    /// <summary>
    /// DestroyNative and FinalizeNative make the same call. Because ref passes the field itself,
    /// Module1.Free can update pPtr when it releases the block.
    /// </summary>
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

/// <summary>Owns the native collection observer of an integer value list.</summary>
public sealed partial class IntegerValueObserverHandle : IDisposable
{
    /// <summary>
    /// Holds the block Module1.Block&lt;T&gt; built for the collection observer. The list classes
    /// read it through GetPointer and op_MemberSelection.
    /// </summary>
    private unsafe NativeLayouts.Block16Int011* pPtr;

    /// <summary>
    /// IntegerValueList checks this value for null before raising CollectionChanged, so a null
    /// first slot stops change events.
    /// </summary>
    public unsafe ManagedUI.Interop.ManagedHandleK* GetPointer()
    {
        var pValue = *(ManagedUI.Interop.ManagedHandleK**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    /// <summary>
    /// This is the same read as GetPointer. IntegerValueList passes its result to Module1.Release
    /// before calling reset, while the observer is still in place.
    /// </summary>
    public unsafe ManagedUI.Interop.ManagedHandleK* op_MemberSelection()
    {
        var pValue = *(ManagedUI.Interop.ManagedHandleK**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    /// <summary>
    /// Module1.Reset receives the block pointer by value, so pPtr keeps its value and Dispose still
    /// frees it afterwards.
    /// </summary>
    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The block comes from Module1.Block&lt;T&gt; over p rather than from a local allocation, so
    /// this constructor has no cleanup path of its own.
    /// </summary>
    public unsafe IntegerValueObserverHandle(ManagedUI.Interop.ManagedHandleK* p) => pPtr = Module1.Block<NativeLayouts.Block16Int011>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

/// <summary>Owns the native wrapping block of a spot drill column list.</summary>
public sealed partial class SpotDrillWrappingHandle : IDisposable
{
    /// <summary>
    /// Same layout as the integer wrapping handle, typed for the spot drill list, with
    /// MillDesignerRefD as the stored pointer.
    /// </summary>
    private unsafe NativeLayouts.Block16Int099* pPtr;

    public unsafe NativeLayouts.MillDesignerRefD* GetPointer()
    {
        var pValue = *(NativeLayouts.MillDesignerRefD**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Same allocate, construct and delete-on-throw sequence as IntegerValueWrappingHandle, with
    /// the 16-byte size repeated in AllocateMemory and delete.
    /// </summary>
    public unsafe SpotDrillWrappingHandle(NativeLayouts.MillDesignerRefD* pValue)
    {
        var pBlock = (NativeLayouts.Block16Int099*)Module1.AllocateMemory(16ul);
        bool constructed = false;
        NativeLayouts.Block16Int099* pResult;
        try
        {
            if (pBlock != null)
                pResult = Module1.Construct(pBlock, pValue);
            else
                pResult = null;
            // The flag is set only after initialisation returns. If Module1.Construct throws, the
            // finally block frees the 16 bytes before the exception propagates.
            constructed = true;
        }
        finally
        {
            if (!constructed)
                Module1.delete(pBlock, 16ul);
        }
        pPtr = pResult;
    }

    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

/// <summary>Owns the native collection observer of a spot drill column list.</summary>
public sealed partial class SpotDrillObserverHandle : IDisposable
{
    /// <summary>
    /// Observer block for SpotDrillColumnNameValueList; its first slot is read as a ManagedHandleL
    /// pointer.
    /// </summary>
    private unsafe NativeLayouts.Block16Int009* pPtr;

    public unsafe ManagedUI.Interop.ManagedHandleL* GetPointer()
    {
        var pValue = *(ManagedUI.Interop.ManagedHandleL**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    /// <summary>
    /// SpotDrillColumnNameValueList hands this value to Module1.Release during teardown, before it
    /// calls reset.
    /// </summary>
    public unsafe ManagedUI.Interop.ManagedHandleL* op_MemberSelection()
    {
        var pValue = *(ManagedUI.Interop.ManagedHandleL**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Module1.Block&lt;T&gt; is instantiated with Block16Int009, which matches the field type, so
    /// pPtr needs no cast.
    /// </summary>
    public unsafe SpotDrillObserverHandle(ManagedUI.Interop.ManagedHandleL* p) => pPtr = Module1.Block<NativeLayouts.Block16Int009>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

/// <summary>Owns the native wrapping block of a center drill column list.</summary>
public sealed partial class CenterDrillWrappingHandle : IDisposable
{
    /// <summary>
    /// Wrapping block for the center drill list. GetPointer yields a MillDesignerRefC pointer,
    /// which CenterDrillColumnNameValueList passes to Module1.ObserveItems.
    /// </summary>
    private unsafe NativeLayouts.Block16Int098* pPtr;

    public unsafe NativeLayouts.MillDesignerRefC* GetPointer()
    {
        var pValue = *(NativeLayouts.MillDesignerRefC**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// If Construct throws, the 16 bytes go back through Module1.delete and the exception leaves
    /// the constructor with pPtr unset.
    /// </summary>
    public unsafe CenterDrillWrappingHandle(NativeLayouts.MillDesignerRefC* pValue)
    {
        var pBlock = (NativeLayouts.Block16Int098*)Module1.AllocateMemory(16ul);
        bool constructed = false;
        NativeLayouts.Block16Int098* pResult;
        try
        {
            if (pBlock != null)
                pResult = Module1.Construct(pBlock, pValue);
            else
                pResult = null;
            // The flag is set only after initialisation returns. If Module1.Construct throws, the
            // finally block frees the 16 bytes before the exception propagates.
            constructed = true;
        }
        finally
        {
            if (!constructed)
                Module1.delete(pBlock, 16ul);
        }
        pPtr = pResult;
    }

    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

/// <summary>Owns the native collection observer of a center drill column list.</summary>
public sealed partial class CenterDrillObserverHandle : IDisposable
{
    /// <summary>
    /// Observer block for CenterDrillColumnNameValueList, read as a ManagedHandleM pointer.
    /// </summary>
    private unsafe NativeLayouts.Block16Int008* pPtr;

    public unsafe ManagedUI.Interop.ManagedHandleM* GetPointer()
    {
        var pValue = *(ManagedUI.Interop.ManagedHandleM**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe ManagedUI.Interop.ManagedHandleM* op_MemberSelection()
    {
        var pValue = *(ManagedUI.Interop.ManagedHandleM**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The list constructor builds this handle after the wrapping handle, because
    /// Module1.ObserveItems takes the wrapping pointer as an argument.
    /// </summary>
    public unsafe CenterDrillObserverHandle(ManagedUI.Interop.ManagedHandleM* p) => pPtr = Module1.Block<NativeLayouts.Block16Int008>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

/// <summary>Owns the native wrapping block of a brad point drill column list.</summary>
public sealed partial class BradPointWrappingHandle : IDisposable
{
    /// <summary>
    /// Wrapping block for the brad point list, read as a MillDesignerRefB pointer.
    /// </summary>
    private unsafe NativeLayouts.Block16Int103* pPtr;

    public unsafe NativeLayouts.MillDesignerRefB* GetPointer()
    {
        var pValue = *(NativeLayouts.MillDesignerRefB**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Same construction pattern: a null from AllocateMemory leaves pPtr null without throwing.
    /// </summary>
    public unsafe BradPointWrappingHandle(NativeLayouts.MillDesignerRefB* pValue)
    {
        var pBlock = (NativeLayouts.Block16Int103*)Module1.AllocateMemory(16ul);
        bool constructed = false;
        NativeLayouts.Block16Int103* pResult;
        try
        {
            if (pBlock != null)
                pResult = Module1.Construct(pBlock, pValue);
            else
                pResult = null;
            // The flag is set only after initialisation returns. If Module1.Construct throws, the
            // finally block frees the 16 bytes before the exception propagates.
            constructed = true;
        }
        finally
        {
            if (!constructed)
                Module1.delete(pBlock, 16ul);
        }
        pPtr = pResult;
    }

    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

/// <summary>Owns the native collection observer of a brad point drill column list.</summary>
public sealed partial class BradPointObserverHandle : IDisposable
{
    /// <summary>
    /// Observer block for BradPointDrillColumnNameValueList, read as a ManagedHandleN pointer.
    /// </summary>
    private unsafe NativeLayouts.Block16Int012* pPtr;

    public unsafe ManagedUI.Interop.ManagedHandleN* GetPointer()
    {
        var pValue = *(ManagedUI.Interop.ManagedHandleN**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe ManagedUI.Interop.ManagedHandleN* op_MemberSelection()
    {
        var pValue = *(ManagedUI.Interop.ManagedHandleN**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The list disposes the observer handle first and the wrapping handle second, so this block is
    /// freed before the wrapping block.
    /// </summary>
    public unsafe BradPointObserverHandle(ManagedUI.Interop.ManagedHandleN* p) => pPtr = Module1.Block<NativeLayouts.Block16Int012>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

/// <summary>Owns the native wrapping block of a tap drill column list.</summary>
public sealed partial class TapDrillWrappingHandle : IDisposable
{
    /// <summary>
    /// Wrapping block for the tap drill list, read as a MillDesignerRefA pointer.
    /// </summary>
    private unsafe NativeLayouts.Block16Int104* pPtr;

    public unsafe NativeLayouts.MillDesignerRefA* GetPointer()
    {
        var pValue = *(NativeLayouts.MillDesignerRefA**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Same construction pattern as the other wrapping handles; this handle owns the block only
    /// once Construct has returned.
    /// </summary>
    public unsafe TapDrillWrappingHandle(NativeLayouts.MillDesignerRefA* pValue)
    {
        var pBlock = (NativeLayouts.Block16Int104*)Module1.AllocateMemory(16ul);
        bool constructed = false;
        NativeLayouts.Block16Int104* pResult;
        try
        {
            if (pBlock != null)
                pResult = Module1.Construct(pBlock, pValue);
            else
                pResult = null;
            // The flag is set only after initialisation returns. If Module1.Construct throws, the
            // finally block frees the 16 bytes before the exception propagates.
            constructed = true;
        }
        finally
        {
            if (!constructed)
                Module1.delete(pBlock, 16ul);
        }
        pPtr = pResult;
    }

    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

/// <summary>Owns the native collection observer of a tap drill column list.</summary>
public sealed partial class TapDrillObserverHandle : IDisposable
{
    /// <summary>
    /// Observer block for TapDrillColumnNameValueList, read as a ManagedHandleO pointer.
    /// </summary>
    private unsafe NativeLayouts.Block16Int001* pPtr;

    public unsafe ManagedUI.Interop.ManagedHandleO* GetPointer()
    {
        var pValue = *(ManagedUI.Interop.ManagedHandleO**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe ManagedUI.Interop.ManagedHandleO* op_MemberSelection()
    {
        var pValue = *(ManagedUI.Interop.ManagedHandleO**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Same as the other observer constructors, with Block16Int001 as the block type.
    /// </summary>
    public unsafe TapDrillObserverHandle(ManagedUI.Interop.ManagedHandleO* p) => pPtr = Module1.Block<NativeLayouts.Block16Int001>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

/// <summary>Owns the native observer of the mill tool designer.</summary>
public sealed partial class DesignerObserverHandle : IDisposable
{
    /// <summary>
    /// Observer block for the mill tool designer, stored with the afc layout rather than a Block16
    /// type.
    /// </summary>
    private unsafe NativeLayouts.afc* pPtr;

    /// <summary>
    /// Returns the first pointer in the block, typed as an IDesigner pointer.
    /// </summary>
    public unsafe Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner* GetPointer()
    {
        var pValue = *(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    /// <summary>
    /// Same read as GetPointer, so both entry points return the same value.
    /// </summary>
    public unsafe Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner* op_MemberSelection()
    {
        var pValue = *(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner**)pPtr;
        GC.KeepAlive(this);
        return pValue;
    }

    /// <summary>
    /// As in the list observer handles, Reset receives the pointer by value and pPtr keeps its
    /// value.
    /// </summary>
    public unsafe void reset()
    {
        Module1.Reset(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DestroyNative();
        else
            FinalizeNative();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Unlike the list handles, this one observes an IDesigner pointer, but its block still comes
    /// from Module1.Block&lt;T&gt;.
    /// </summary>
    public unsafe DesignerObserverHandle(Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner* p) => pPtr = Module1.Block<NativeLayouts.afc>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    /// <summary>
    /// Dispose(false) also goes through Module1.Free, the same call that Dispose(true) makes.
    /// </summary>
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
