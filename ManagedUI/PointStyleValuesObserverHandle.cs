/*
 * Owns a 16-byte native block obtained from Module1.Block in its constructor and released through
 * Module1.Free on either dispose path, like the handles in NativeStandardSizeToolHandle.
 */
using NativeLayouts;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class PointStyleValuesObserverHandle : IDisposable
{
	private unsafe NativeLayouts.Block16Int020* pPtr;

	[SpecialName]
	public unsafe ManagedUI.Interop.NativeValueList* op_MemberSelection()
	{
		// The first 8 bytes of the block are read as a long and cast back to a NativeValueList
		// pointer.
		long result = *(long*)pPtr;
		GC.KeepAlive(this);
		return (ManagedUI.Interop.NativeValueList*)result;
	}

	public unsafe void reset()
	{
		Module1.Reset(pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		if (A_0)
		{
			DestroyNative();
			return;
		}
		FinalizeNative();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe PointStyleValuesObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int020>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
