/*
 * Keeps the observer that DesignerManagerModelBase registers on its native manager, wrapped in a
 * 16-byte block. reset hands a new target to Module1.Replace for the existing block. Dispose frees
 * the block, and the model does this before it frees its manager handle.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

public sealed partial class DesignerManagerObserverHandle : IDisposable
{
	private unsafe Standard.NativeBlock16N30* pPtr;

	public unsafe void reset(DesignerManagerObserverTarget* ptr)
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

	public unsafe DesignerManagerObserverHandle(DesignerManagerObserverTarget* p) => pPtr = Module1.Block<Standard.NativeBlock16N30>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
