/*
 * Owns one 16-byte native block that wraps a collection pointer; TreeItemReferenceCollection
 * builds it around the result of Module1.ObserveItems and later assigns it null.
 * op_MemberSelection reads the wrapped pointer from the block's first slot, op_Assign swaps in a
 * freshly built block, and both Dispose paths free the block through Module1.Free.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

public sealed partial class CollectionObserverHandle3 : IDisposable
{
	private unsafe Standard.NativeBlock16N13* pPtr;

	/// <summary>
	/// Same allocate-then-wrap sequence as CollectionWrappingHandle; the previous block is released
	/// before a new block replaces pPtr.
	/// </summary>
	[SpecialName]
	public unsafe CollectionObserverHandle3 op_Assign(CollectionNative* ptr)
	{
		if (this.pPtr != null)
		{
			this.DestroyNative();
		}
		// A null argument still gets a block of its own: allocation and Construct run around the
		// null pointer, as when TreeItemReferenceCollection assigns null during teardown.
		void* ptr2 = Module1.AllocateMemory(16ul);
		try
		{
			if (ptr2 != null)
			{
				this.pPtr = Module1.Construct((Standard.NativeBlock16N13*)ptr2, ptr);
			}
			else
			{
				this.pPtr = null;
			}
		}
		catch
		{
			// Construct failed, so the raw 16 bytes go back with the size they were taken with
			// before the exception continues.
			Module1.delete(ptr2, 16ul);
			throw;
		}
		GC.KeepAlive(this);
		return this;
	}

	[SpecialName]
	public unsafe CollectionNative* op_MemberSelection()
	{
		// Reads the first pointer-sized slot of the block, so pPtr must be non-null here.
		CollectionNative* collection = *(CollectionNative**)this.pPtr;
		GC.KeepAlive(this);
		return collection;
	}

	public unsafe void reset(CollectionNative* ptr)
	{
		Module1.Replace(this.pPtr, ptr);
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

	public unsafe CollectionObserverHandle3(CollectionNative* p) => pPtr = Module1.Block<Standard.NativeBlock16N13>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
