using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class ValueSetNativeHolder : IDisposable
{
    private unsafe NativeLayouts.Block16Int019* pPtr;

    [SpecialName]
    public unsafe ManagedUI.Interop.NativeValueSetView* op_MemberSelection()
    {
        ManagedUI.Interop.NativeValueSetView* valueSet = *(ManagedUI.Interop.NativeValueSetView**)this.pPtr;
        GC.KeepAlive(this);
        return valueSet;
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

    public unsafe ValueSetNativeHolder(ManagedUI.Interop.NativeValueSetView* p) => pPtr = Module1.Block<NativeLayouts.Block16Int019>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
