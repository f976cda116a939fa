/*
 * Keeps a native block for an editable model rendering and hands back the rendering pointer held
 * at the block's start. GetRenderingModel and op_MemberSelection read the same slot, and both keep
 * the handle reachable until the read finishes. reset forwards to Module1.ResetRenderingModel,
 * while Dispose, with either argument, frees the block through Module1.Free.
 * ModelRenderingViewModelBase resets it during teardown and disposes it last.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using static Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner;
using NativeLayouts;

public sealed partial class RenderingModelHandle:IDisposable
{
    private unsafe NativeRenderingModelHandle* pPtr;

    public unsafe IEditableModelRendering* GetRenderingModel()
    {
        IEditableModelRendering* pointer=*(IEditableModelRendering**)pPtr;
        GC.KeepAlive(this);
        return pointer;
    }

    [SpecialName]
    public unsafe IEditableModelRendering* op_MemberSelection()
    {
        IEditableModelRendering* pointer=*(IEditableModelRendering**)pPtr;
        GC.KeepAlive(this);
        return pointer;
    }

    public unsafe void reset()
    {
        Module1.ResetRenderingModel(pPtr);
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

    public unsafe RenderingModelHandle(IEditableModelRendering* p) => pPtr = Module1.Block<NativeRenderingModelHandle>(p);
    private unsafe void OnDispose() => Module1.Free(ref pPtr);
    private unsafe void OnFinalize() => Module1.Free(ref pPtr);
}
