/*
 * Owns a native block storing a pointer to an editable tap tip treatment. GetTreatmentPointer and
 * op_MemberSelection both read the pointer back from the block's first slot, reset passes the
 * block to the native reset routine, and Dispose frees it. TapTipTreatmentNativeBase keeps its
 * model in one of these and reads it through GetTreatmentPointer.
 */
using Cnc.Tool.Applets.MillToolDesigner.Observable;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class TapTipTreatmentObserver : IDisposable
{
	private unsafe NativeLayouts.TapTipTreatmentNativePointer* pPtr;
	public unsafe IDesigner.IEditableTapTipTreatment* GetTreatmentPointer()
	{
		// The first pointer-sized slot of the block holds the model pointer.
		IDesigner.IEditableTapTipTreatment* result = *(IDesigner.IEditableTapTipTreatment**)this.pPtr;
		GC.KeepAlive(this);
		return result;
	}
	[SpecialName]
	public unsafe IDesigner.IEditableTapTipTreatment* op_MemberSelection()
	{
		IDesigner.IEditableTapTipTreatment* result = *(IDesigner.IEditableTapTipTreatment**)this.pPtr;
		GC.KeepAlive(this);
		return result;
	}
	public unsafe void reset()
	{
		// TapTipTreatmentNativeBase.ReleaseModel calls this after its destroyers have run.
		NativeMethods.ResetTapTipTreatmentPointer(this.pPtr);
		GC.KeepAlive(this);
	}
	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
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

	public unsafe TapTipTreatmentObserver(IDesigner.IEditableTapTipTreatment* p) => pPtr = Module1.Block<NativeLayouts.TapTipTreatmentNativePointer>(p);
	private unsafe void DestroyPointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}
