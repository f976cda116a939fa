using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using IComponentTab = Cnc.Tool.Applets.LatheCenterDesigner.Observable.IComponentTab;

public sealed partial class UnitSystemNativeHolder : IDisposable
{
    private unsafe NativeLayouts.HandleSlot* pPtr;

    public unsafe IComponentTab.IEditableUnitSystem* GetNativeModel()
    {
        IComponentTab.IEditableUnitSystem* nativeModel = *(IComponentTab.IEditableUnitSystem**)this.pPtr;
        GC.KeepAlive(this);
        return nativeModel;
    }

    [SpecialName]
    public unsafe IComponentTab.IEditableUnitSystem* op_MemberSelection()
    {
        IComponentTab.IEditableUnitSystem* nativeModel = *(IComponentTab.IEditableUnitSystem**)this.pPtr;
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

    public unsafe UnitSystemNativeHolder(IComponentTab.IEditableUnitSystem* p) => pPtr = Module1.Block<NativeLayouts.HandleSlot>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
