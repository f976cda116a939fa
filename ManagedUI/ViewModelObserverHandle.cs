/*
 * Owns the native block that Module1.Block makes from the observer pointer the view model passes
 * in, and frees it with Module1.Free on disposal.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class ViewModelObserverHandle : global::System.IDisposable
{
	private unsafe global::NativeLayouts.Block16Int082* pPtr;

	public unsafe void reset()
	{
		// Resets the observer's block contents through NativeMethods without freeing the block.
		global::NativeMethods.ResetViewModelObserver(this.pPtr);
		global::System.GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		// Disposal and finalization both free the same block through Free, with the field passed
		// by ref.
		if (A_0)
		{
			this.__nativeDispose();
		}
		else
		{
			this.__nativeFinalize();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		global::System.GC.SuppressFinalize(this);
		global::System.GC.KeepAlive(this);
	}

	public unsafe ViewModelObserverHandle(void* p) => pPtr = Module1.Block<global::NativeLayouts.Block16Int082>(p);
	private unsafe void __nativeDispose() => Module1.Free(ref pPtr);
	private unsafe void __nativeFinalize() => Module1.Free(ref pPtr);
}
