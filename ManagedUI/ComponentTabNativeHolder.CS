using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using IComponentTab = Cnc.Tool.Applets.LatheCenterDesigner.Observable.IComponentTab;

public sealed partial class ComponentTabNativeHolder : IDisposable
{
    private unsafe NativeLayouts.NativeComponentTabPointer* pPtr;

    public unsafe IComponentTab* GetNativeModel()
    {
        IComponentTab* nativeModel = *(IComponentTab**)this.pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    [SpecialName]
    public unsafe IComponentTab* op_MemberSelection()
    {
        IComponentTab* nativeModel = *(IComponentTab**)this.pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    public unsafe void reset()
    {
        Module1.Reset(this.pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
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

    public unsafe ComponentTabNativeHolder(IComponentTab* p) => pPtr = Module1.Block<NativeLayouts.NativeComponentTabPointer>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
