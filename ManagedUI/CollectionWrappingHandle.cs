/*
 * Owns a 16-byte native block built around the pointer that Module1.Wrap returns for the
 * collection's view model factory. The constructor and op_Assign share one sequence: allocate,
 * construct in place, and if Construct throws, hand the raw memory back and rethrow.
 * GetNativeHandle reads the wrapped pointer out of the block, and both Dispose paths free it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class CollectionWrappingHandle : IDisposable
{
	private unsafe Standard.NativeBlock16N51* pPtr;

	public unsafe CollectionWrappingHandle(Standard.NativeHandleBlock* t)
	{
		// A null allocation leaves pPtr null rather than throwing, so reads through pPtr depend on
		// the allocation having succeeded.
		void* ptr = Module1.AllocateMemory(16ul);
		try
		{
			if (ptr != null)
			{
				this.pPtr = Module1.Construct((Standard.NativeBlock16N51*)ptr, t);
			}
			else
			{
				this.pPtr = null;
			}
		}
		catch
		{
			Module1.delete(ptr, 16ul);
			throw;
		}
		GC.KeepAlive(this);
	}

	public unsafe Standard.NativeHandleBlock* GetNativeHandle()
	{
		Standard.NativeHandleBlock* handle = *(Standard.NativeHandleBlock**)this.pPtr;
		GC.KeepAlive(this);
		return handle;
	}

	/// <summary>
	/// Allocates a fresh block on every assignment and overwrites pPtr; the block held before is
	/// released once the new one is in place.
	/// </summary>
	[SpecialName]
	public unsafe CollectionWrappingHandle op_Assign(Standard.NativeHandleBlock* ptr)
	{
		// The old block is set aside first. If Construct throws, the assignment to pPtr never
		// happens, and the handle still owns its previous block untouched.
		Standard.NativeBlock16N51* oldPtr = this.pPtr;
		void* ptr2 = Module1.AllocateMemory(16ul);
		try
		{
			if (ptr2 != null)
			{
				this.pPtr = Module1.Construct((Standard.NativeBlock16N51*)ptr2, ptr);
			}
			else
			{
				this.pPtr = null;
			}
		}
		catch
		{
			Module1.delete(ptr2, 16ul);
			throw;
		}
		if (oldPtr != null)
		{
			Module1.Free(ref oldPtr);
		}
		GC.KeepAlive(this);
		return this;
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

	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
