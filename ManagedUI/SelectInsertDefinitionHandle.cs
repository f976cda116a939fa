/*
 * Owns a native block built from an insert-definition manager pointer, in the same shape as the
 * save-to-library handle. GetManager and op_MemberSelection both read the manager pointer from the
 * block's first slot, reset passes the block to the native module, and Dispose frees it.
 */
using System;

#pragma warning disable
public sealed partial class SelectInsertDefinitionHandle : IDisposable
{
	private unsafe Standard.OpaqueBlock16_36* pPtr;

	public unsafe ISelectInsertDefinitionManager* GetManager()
	{
		// The GC.KeepAlive after the read keeps this handle reachable until the pointer has been
		// copied out of its block.
		var __ret = *(ISelectInsertDefinitionManager**)pPtr;
		GC.KeepAlive(this);
		return __ret;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe ISelectInsertDefinitionManager* op_MemberSelection()
	{
		var __ret = *(ISelectInsertDefinitionManager**)pPtr;
		GC.KeepAlive(this);
		return __ret;
	}

	public unsafe void reset()
	{
		NativeModule.ResetSelectInsertDefinitionManager(pPtr);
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

	public unsafe SelectInsertDefinitionHandle(ISelectInsertDefinitionManager* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_36>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
#pragma warning restore
