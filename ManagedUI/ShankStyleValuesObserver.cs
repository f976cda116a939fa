/*
 * Owns a natively allocated block that holds a pointer to a shank style values target. The
 * constructor allocates the block from the target pointer, op_MemberSelection reads the pointer
 * back, reset passes the block to the native reset routine, and both dispose paths free it through
 * Module1.Free.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class ShankStyleValuesObserver : IDisposable
{
	private unsafe NativeLayouts.Block16Int028* pPtr;
	[SpecialName]
	public unsafe ManagedUI.Interop.ShankStyleNativeTarget* op_MemberSelection()
	{
		// The block's first pointer-sized slot is read as the target pointer.
		ManagedUI.Interop.ShankStyleNativeTarget* result = *(ManagedUI.Interop.ShankStyleNativeTarget**)this.pPtr;
		GC.KeepAlive(this);
		return result;
	}
	public unsafe void reset()
	{
		NativeMethods.ResetShankStyleValuesPointer(this.pPtr);
		GC.KeepAlive(this);
	}
	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Both branches free the block the same way, passing the field by reference.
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

	public unsafe ShankStyleValuesObserver(ManagedUI.Interop.ShankStyleNativeTarget* p) => pPtr = Module1.Block<NativeLayouts.Block16Int028>(p);
	private unsafe void DestroyPointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}
