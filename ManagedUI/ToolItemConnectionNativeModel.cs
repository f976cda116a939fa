/*
 * Owns a native block built by Module1.Block from a tool item connection pointer and hands that
 * pointer back out. ToolItemConnectionModelBase reads it through GetToolItemConnection for
 * RawNativeModel and disposes it last in its own Dispose, which frees the block with Module1.Free.
 */
using System;
using System.Runtime.InteropServices;

public sealed partial class ToolItemConnectionNativeModel : IDisposable
{
    private unsafe NativeLayouts.ItemProxyHandle* pPtr;

    public unsafe Cnc.Tool.Applets.Observable.IToolItemConnection* GetToolItemConnection()
    {
        Cnc.Tool.Applets.Observable.IToolItemConnection* pReturnValue;
        // The pointer is stored in the block's first 64-bit word, read through a long* and cast
        // back to the interface type.
        pReturnValue = (Cnc.Tool.Applets.Observable.IToolItemConnection*)*(long*)pPtr;
        GC.KeepAlive(this);
        return pReturnValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public unsafe Cnc.Tool.Applets.Observable.IToolItemConnection* op_MemberSelection()
    {
        Cnc.Tool.Applets.Observable.IToolItemConnection* pReturnValue;
        // Identical read to GetToolItemConnection.
        pReturnValue = (Cnc.Tool.Applets.Observable.IToolItemConnection*)*(long*)pPtr;
        GC.KeepAlive(this);
        return pReturnValue;
    }

    public unsafe void reset()
    {
        // Passes the block to NativeModule.ResetToolItemConnection; the managed pointer field is
        // not changed here.
        NativeModule.ResetToolItemConnection(pPtr);
        GC.KeepAlive(this);
        return;
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            Delete();
        }
        else
        {
            DeleteFromFinalizer();
        }
        return;
    }

    public void Dispose()
    {
        // Frees the block, then tells the GC not to finalize this object.
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
        return;
    }

    public unsafe ToolItemConnectionNativeModel(Cnc.Tool.Applets.Observable.IToolItemConnection* p) => pPtr = Module1.Block<NativeLayouts.ItemProxyHandle>(p);
    private unsafe void Delete() => Module1.Free(ref pPtr);
    private unsafe void DeleteFromFinalizer() => Module1.Free(ref pPtr);
}
