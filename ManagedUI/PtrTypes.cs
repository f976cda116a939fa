/*
 * Two sealed handles each keep a pointer to a block that Module1.Block makes from the native
 * pointer given to the constructor. The model handle reads the pointer stored at the start of that
 * block. reset passes the block to Module1.Reset, and both dispose paths pass it to Module1.Free
 * by reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeModelHandle5 : IDisposable
{
	private unsafe NativeLayouts.NativeModel* pPtr;

	public unsafe Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle* GetNativePointer()
	{
		// Reads the first eight bytes of the block as the native pointer. op_MemberSelection
		// performs the same read.
		long result = *(long*)pPtr;
		GC.KeepAlive(this);
		return (Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle*)result;
	}

	[SpecialName]
	public unsafe Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle* op_MemberSelection()
	{
		long result = *(long*)pPtr;
		GC.KeepAlive(this);
		return (Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle*)result;
	}

	public unsafe void reset()
	{
		Module1.Reset(pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		// Both branches end in Module1.Free, so disposing and finalizing release the block the
		// same way.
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

	public unsafe NativeModelHandle5(void* p) => pPtr = Module1.Block<NativeLayouts.NativeModel>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
public sealed partial class ModelObserverHandle5 : IDisposable
{
	private unsafe NativeLayouts.Block16Int036* pPtr;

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

	public unsafe ModelObserverHandle5(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int036>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
