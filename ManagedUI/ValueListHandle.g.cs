using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class ValueListHandle : IDisposable
{
    private unsafe NativeLayouts.Block16Int031* pPtr;

    public unsafe ManagedUI.Interop.ValueListNative* op_MemberSelection()
    {
        ManagedUI.Interop.ValueListNative* tmp = (ManagedUI.Interop.ValueListNative*)(*(long*)pPtr);
        System.GC.KeepAlive(this);
        return tmp;
    }

    public unsafe void reset()
    {
        global::Module1.Reset(pPtr);
        System.GC.KeepAlive(this);
    }
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            DisposeMulti();
        else
            FinalizeMulti();
    }
    ~ValueListHandle()
    {
        Dispose(false);
    }
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
        System.GC.KeepAlive(this);
    }

    public unsafe ValueListHandle(ManagedUI.Interop.ValueListNative* p) => pPtr = Module1.Block<NativeLayouts.Block16Int031>(p);
    private unsafe void DisposeMulti() => Module1.Free(ref pPtr);
    private unsafe void FinalizeMulti() => Module1.Free(ref pPtr);
}
