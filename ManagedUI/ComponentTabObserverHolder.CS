using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class ComponentTabObserverHolder : IDisposable
{
    private unsafe NativeLayouts.Block16Int034* pPtr;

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

    public unsafe ComponentTabObserverHolder(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int034>(p);
    private unsafe void DestroyNative() => Module1.Free(ref pPtr);
    private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
