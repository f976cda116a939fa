/*
 * Owns a native block built from an observer pointer, the kind that ManagedModelBase's constructor
 * creates. reset hands the block a new observer pointer through the native module, and Dispose
 * frees the block.
 */
using System;
using ManagedUI.Interop;

#pragma warning disable
public sealed partial class SaveToLibraryObserverHandle : IDisposable
{
	private unsafe Standard.NativeBlock16N34* pPtr;

	public unsafe void reset(ManagedUI.Interop.NativeModelObserver* ptr)
	{
		NativeModule.ResetSaveToLibraryObserver(pPtr, ptr);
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

	public unsafe SaveToLibraryObserverHandle(ManagedUI.Interop.NativeModelObserver* p) => pPtr = Module1.Block<Standard.NativeBlock16N34>(p);
	/// <summary>
	/// The disposing and non-disposing paths free the block the same way, passing the field by
	/// reference so Free can update it.
	/// </summary>
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
#pragma warning restore
