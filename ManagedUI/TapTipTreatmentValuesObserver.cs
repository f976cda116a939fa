/*
 * Owns a natively allocated block holding a pointer to a tap tip treatment values target. The
 * constructor builds the block from that pointer, op_MemberSelection returns it to
 * TapTipTreatmentProperty for detaching, reset passes the block to the native reset routine, and
 * Dispose frees it through Module1.Free.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class TapTipTreatmentValuesObserver : IDisposable
{
	private unsafe NativeLayouts.Block16Int029* pPtr;
	[SpecialName]
	public unsafe ManagedUI.Interop.TapTipTreatmentNativeValues* op_MemberSelection()
	{
		// Reads the target pointer from the block's first slot.
		ManagedUI.Interop.TapTipTreatmentNativeValues* result = *(ManagedUI.Interop.TapTipTreatmentNativeValues**)this.pPtr;
		GC.KeepAlive(this);
		return result;
	}
	public unsafe void reset()
	{
		NativeMethods.ResetTapTipTreatmentValuesPointer(this.pPtr);
		GC.KeepAlive(this);
	}
	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// The same release is used whether disposing or finalizing: Module1.Free on the field by
		// reference.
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

	public unsafe TapTipTreatmentValuesObserver(ManagedUI.Interop.TapTipTreatmentNativeValues* p) => pPtr = Module1.Block<NativeLayouts.Block16Int029>(p);
	private unsafe void DestroyPointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}
