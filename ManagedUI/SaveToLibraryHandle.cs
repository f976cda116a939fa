/*
 * Owns a native block built from a save-to-library manager pointer. The constructor creates the
 * block, GetManager and op_MemberSelection read the manager pointer back from its first slot,
 * reset passes the block to the native module, and Dispose frees it.
 */
using System;

#pragma warning disable
public sealed partial class SaveToLibraryHandle : IDisposable
{
	private unsafe Standard.OpaqueBlock16_35* pPtr;

	public unsafe ISaveToLibraryManager* GetManager()
	{
		// The block's start is read as a pointer to the manager, so this relies on Module1.Block
		// having stored it there.
		var __ret = *(ISaveToLibraryManager**)pPtr;
		GC.KeepAlive(this);
		return __ret;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe ISaveToLibraryManager* op_MemberSelection()
	{
		var __ret = *(ISaveToLibraryManager**)pPtr;
		GC.KeepAlive(this);
		return __ret;
	}

	public unsafe void reset()
	{
		NativeModule.ResetSaveToLibraryManager(pPtr);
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

	public unsafe SaveToLibraryHandle(ISaveToLibraryManager* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_35>(p);
	/// <summary>
	/// Free takes the field by reference, so it can update pPtr itself; both disposal paths free
	/// the block the same way.
	/// </summary>
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
#pragma warning restore
