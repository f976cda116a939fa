/*
 * Two sealed handles, one for an editable shank style and one for its observer, each owning a
 * native block that Module1.Block builds around a host pointer. Dispose frees the block through
 * Module1.Free on both paths. reset hands the block to native code without clearing pPtr.
 */
using System;
using System.Runtime.InteropServices;
using static Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner;

#region Class ShankStyleModelHandle

public sealed partial class ShankStyleModelHandle : IDisposable
{
	/// <summary>
	/// The first pointer-sized slot holds the shank style pointer that both accessors read, so the
	/// block must still be allocated when they are called.
	/// </summary>
	private unsafe NativeLayouts.NativeShankStyleModel* pPtr;

	public unsafe IEditableShankStyle* GetNativeShankStyle()
	{
		return *(IEditableShankStyle**)pPtr;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe IEditableShankStyle* op_MemberSelection()
	{
		return *(IEditableShankStyle**)pPtr;
	}

	public unsafe void reset()
	{
		NativeMethods.ResetShankStyleModel(pPtr);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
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
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Allocates the block around p, and the handle owns it until Dispose.
	/// </summary>
	public unsafe ShankStyleModelHandle(IEditableShankStyle* p) => pPtr = Module1.Block<NativeLayouts.NativeShankStyleModel>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

#endregion

#region Class ShankStyleObserverHandle

public sealed partial class ShankStyleObserverHandle : IDisposable
{
	/// <summary>
	/// Observer block, reset by native code and freed only through Dispose.
	/// </summary>
	private unsafe NativeLayouts.Block16Int048* pPtr;

	public unsafe void reset()
	{
		NativeMethods.ResetShankStyleObserver(pPtr);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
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
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Builds the block around an untyped pointer, and ownership passes to this handle.
	/// </summary>
	public unsafe ShankStyleObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int048>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

#endregion
