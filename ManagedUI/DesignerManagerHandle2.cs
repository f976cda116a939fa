/*
 * Holds the native designer manager in a 16-byte block from Module1.Block, and
 * DesignerManagerModelBase keeps one as its native model. GetNativeManager and op_MemberSelection
 * return the same pointer from the block's first slot. reset is called by the model's teardown
 * before Dispose frees the block.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class DesignerManagerHandle2 : IDisposable
{
	private unsafe Standard.OpaqueBlock16_22* pPtr;

	public unsafe global::IMillToolAssemblyDesignerManager* GetNativeManager()
	{
		global::IMillToolAssemblyDesignerManager* manager = *(global::IMillToolAssemblyDesignerManager**)this.pPtr;
		GC.KeepAlive(this);
		return manager;
	}

	[SpecialName]
	public unsafe global::IMillToolAssemblyDesignerManager* op_MemberSelection()
	{
		global::IMillToolAssemblyDesignerManager* manager = *(global::IMillToolAssemblyDesignerManager**)this.pPtr;
		GC.KeepAlive(this);
		return manager;
	}

	public unsafe void reset()
	{
		// pPtr itself is not changed here, so a later Dispose still frees this same block.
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

	public unsafe DesignerManagerHandle2(global::IMillToolAssemblyDesignerManager* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_22>(p);
	/// <summary>
	/// Both Dispose paths free the block the same way, whether disposing is true or false.
	/// </summary>
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
