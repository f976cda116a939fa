/*
 * Holds the native tree item pointer in a 16-byte block made by Module1.Block;
 * NativeObservableBase keeps one per item. GetNativeReference and op_MemberSelection return the
 * same pointer read from the block's first slot. reset passes the block to Module1.Reset during
 * teardown, and both Dispose paths free it with Module1.Free.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class TreeItemReferenceHandle : IDisposable
{
	private unsafe Standard.OpaqueBlock16_23* pPtr;

	public unsafe global::IMillToolAssemblyTreeItemReference* GetNativeReference()
	{
		// Reads the block's first pointer-sized slot, so pPtr must be non-null here.
		global::IMillToolAssemblyTreeItemReference* reference = *(global::IMillToolAssemblyTreeItemReference**)this.pPtr;
		GC.KeepAlive(this);
		return reference;
	}

	[SpecialName]
	public unsafe global::IMillToolAssemblyTreeItemReference* op_MemberSelection()
	{
		global::IMillToolAssemblyTreeItemReference* reference = *(global::IMillToolAssemblyTreeItemReference**)this.pPtr;
		GC.KeepAlive(this);
		return reference;
	}

	public unsafe void reset()
	{
		// pPtr itself is not changed here, so the Dispose that follows in the owner's teardown
		// frees this same block.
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

	public unsafe TreeItemReferenceHandle(global::IMillToolAssemblyTreeItemReference* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_23>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
