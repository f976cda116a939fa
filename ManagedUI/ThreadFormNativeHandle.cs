/*
 * Keeps a native block for an editable thread form and returns the thread-form pointer held at its
 * start. GetThreadForm and op_MemberSelection read that same slot and keep the handle reachable
 * until the read is done. reset forwards to Module1.ResetThreadFormNative, and Dispose, with
 * either argument, frees the block through Module1.Free. ThreadFormViewModelBase resets it after
 * running its destroyers and disposes it last.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using static Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner;
using NativeLayouts;

public sealed partial class ThreadFormNativeHandle:IDisposable
{
    private unsafe NativeThreadFormHandle* pPtr;

    public unsafe IEditableThreadForm* GetThreadForm()
    {
        IEditableThreadForm* pointer=*(IEditableThreadForm**)pPtr;
        GC.KeepAlive(this);
        return pointer;
    }

    [SpecialName]
    public unsafe IEditableThreadForm* op_MemberSelection()
    {
        IEditableThreadForm* pointer=*(IEditableThreadForm**)pPtr;
        GC.KeepAlive(this);
        return pointer;
    }

    public unsafe void reset()
    {
        Module1.ResetThreadFormNative(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            OnDispose();
        }
        else
        {
            OnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe ThreadFormNativeHandle(IEditableThreadForm* p) => pPtr = Module1.Block<NativeThreadFormHandle>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}
