/*
 * Owns a natively allocated block built from an untyped pointer; it only offers reset, which
 * passes the block to the native reset routine, and Dispose, which frees the block through
 * Module1.Free. TapTipTreatmentNativeBase keeps its model observer in one of these.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class TapTipTreatmentHandle : IDisposable
{
	private unsafe NativeLayouts.Block16Int049* pPtr;
	public unsafe void reset()
	{
		NativeMethods.ResetTapTipTreatmentHandlePointer(this.pPtr);
		GC.KeepAlive(this);
	}
	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Explicit and finalizing disposal both free the block by reference.
		if (disposing)
		{
			this.DestroyPointer();
		}
		else
		{
			this.FinalizePointer();
		}
	}
	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe TapTipTreatmentHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int049>(p);
	private unsafe void DestroyPointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}
