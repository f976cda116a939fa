/*
 * Owns a 16-byte native block built around a NativeStateBlock pointer and reads that pointer back
 * through ReadValue; reset and Module1.Free release it.
 */
using NativeLayouts;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeWrapper : IDisposable
{
	private unsafe Block16Int106* pPtr;

	public unsafe NativeStateBlock* ReadValue()
	{
		// Reads the first pointer-sized slot of the block.
		NativeStateBlock* wrapping = *(NativeStateBlock**)pPtr;
		GC.KeepAlive(this);
		return wrapping;
	}

	public unsafe void reset()
	{
		Module1.Reset(pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// Both paths free the block; the early return only skips the finalizer branch.
			DestroyNative();
			return;
		}
		FinalizeNative();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe NativeWrapper(NativeStateBlock* t)
	{
		Block16Int106* p = (Block16Int106*)Module1.AllocateMemory(16uL);
		// The flag stays false only if Construct throws, and then the finally frees the 16 bytes.
		// If allocation returns null, no construction happens and pPtr ends up null.
		bool flag = false;
		Block16Int106* result;
		try
		{
			if (p != null)
			{
				result = Module1.Construct(p, t);
				flag = true;
			}
			else
			{
				result = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				Module1.delete((void*)p, 16uL);
			}
		}
		pPtr = result;
	}

	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
