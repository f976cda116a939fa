/*
 * Applies the same ownership pattern to the designer pointer. A block is made from it by
 * Module1.Block and read back as IDesigner* by GetPointer and op_MemberSelection. It is reset
 * through Module1.Reset and freed by Module1.Free on either dispose path.
 */
using Cnc.Tool.Applets.LatheCenterDesigner.Observable;
using NativeLayouts;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeModelHandle6 : IDisposable
{
	private unsafe DesignerSlot* pPtr;

	public unsafe IDesigner* GetPointer()
	{
		// Reads the pointer stored at the start of the block; op_MemberSelection reads the same
		// slot.
		IDesigner* result = *(IDesigner**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	[SpecialName]
	public unsafe IDesigner* op_MemberSelection()
	{
		IDesigner* result = *(IDesigner**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	public unsafe void reset()
	{
		Module1.Reset(pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Explicit and finalizer disposal free the block the same way.
		if (disposing)
		{
			DestroyNative();
		}
		else
		{
			FinalizeNative();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe NativeModelHandle6(IDesigner* p) => pPtr = Module1.Block<DesignerSlot>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
