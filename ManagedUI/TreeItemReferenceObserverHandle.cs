/*
 * Keeps the observer that NativeObservableBase registers on its tree item, inside a 16-byte block
 * from Module1.Block. reset passes a new target to Module1.Replace for the existing block. The
 * owner disposes this handle before its item handle.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

public sealed partial class TreeItemReferenceObserverHandle : IDisposable
{
	private unsafe Standard.NativeBlock16N31* pPtr;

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

	public unsafe void reset(TreeItemObserverTarget* ptr)
	{
		// The existing block is handed over as it is; no new block is allocated here, unlike
		// op_Assign on the collection handles.
		Module1.Replace(this.pPtr, ptr);
		GC.KeepAlive(this);
	}

	public unsafe TreeItemReferenceObserverHandle(TreeItemObserverTarget* p) => pPtr = Module1.Block<Standard.NativeBlock16N31>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
