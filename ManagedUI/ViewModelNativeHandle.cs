/*
 * Keeps a native model pointer inside a block made by Module1.Block and returns it through
 * GetNativeModel or op_MemberSelection, which give the same value. The block is released through
 * Module1.Free when the handle is disposed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class ViewModelNativeHandle : global::System.IDisposable
{
	private unsafe global::NativeLayouts.NativeModelPtrBlock* pPtr;

	public unsafe global::NativeWord27* GetNativeModel()
	{
		// Reads the model pointer from the start of the block; KeepAlive keeps the handle
		// reachable until the read is done.
		global::NativeWord27* result = *(global::NativeWord27**)this.pPtr;
		global::System.GC.KeepAlive(this);
		return result;
	}

	[SpecialName]
	public unsafe global::NativeWord27* op_MemberSelection()
	{
		global::NativeWord27* result = *(global::NativeWord27**)this.pPtr;
		global::System.GC.KeepAlive(this);
		return result;
	}

	public unsafe void reset()
	{
		// Resets the model inside the block through NativeMethods while pPtr stays set. The block
		// is freed only when the handle is disposed.
		global::NativeMethods.ResetNativeModel(this.pPtr);
		global::System.GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		// Both branches free the same block, passing the field by ref to Free.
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

	public unsafe ViewModelNativeHandle(global::NativeWord27* p) => pPtr = Module1.Block<global::NativeLayouts.NativeModelPtrBlock>(p);
	private unsafe void __nativeDispose() => Module1.Free(ref pPtr);
	private unsafe void __nativeFinalize() => Module1.Free(ref pPtr);
}
