/*
 * Owns a native block built from an insert observer pointer. reset gives the block a new observer
 * through the native module, and Dispose frees the block whether or not it is called while
 * disposing.
 */
using System;
using ManagedUI.Interop;

#pragma warning disable
public sealed partial class SelectInsertObserverHandle : IDisposable
{
	private unsafe Standard.NativeBlock16N35* pPtr;

	public unsafe void reset(NativeSelectInsertObserver* ptr)
	{
		NativeModule.ResetSelectInsertObserver(pPtr, ptr);
		GC.KeepAlive(this);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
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

	/// <summary>
	/// Module1.Block builds the block from the pointer; the handle keeps only the block pointer,
	/// not p.
	/// </summary>
	public unsafe SelectInsertObserverHandle(NativeSelectInsertObserver* p) => pPtr = Module1.Block<Standard.NativeBlock16N35>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
#pragma warning restore
