/*
 * Managed wrappers that each own one block of native memory made by Module1.Block from the pointer
 * given to the constructor and released by Module1.Free. The view models hold them: accessors give
 * back the model pointer stored at the start of their block, observers hold registrations, and
 * reset forwards to a matching NativeMethods call. The view models call reset before Dispose, so
 * reset leaves pPtr in place, and freeing happens only through Dispose; both the disposing and the
 * non-disposing paths free the block.
 */
using System;
using Cnc.Tool.Applets.MillToolDesigner.Observable;

public sealed unsafe partial class ModelObserver : IDisposable
{
	/// <summary>
	/// The owned block; it is set by the constructor and passed by reference to Free.
	/// </summary>
	private NativeLayouts.Block16Int051* pPtr;

	public void reset()
	{
		// This only forwards to native code; pPtr is unchanged, and the block is released through
		// Dispose.
		NativeMethods.ResetModelObserver(pPtr);
		GC.KeepAlive(this);
	}

	protected void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleasePointer();
		}
		else
		{
			FinalizePointer();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The block is created from p at construction, so each instance owns exactly one block.
	/// </summary>
	public unsafe ModelObserver(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int051>(p);
	private unsafe void ReleasePointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}

public sealed unsafe partial class HelixTypeAccessor : IDisposable
{
	private NativeLayouts.NativeHelixTypeAccessor* pPtr;

	public IDesigner.IEditableHelixType* GetModel()
	{
		// The block's first word is read as the model pointer; op_MemberSelection returns the same
		// read.
		IDesigner.IEditableHelixType* result = *(IDesigner.IEditableHelixType**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	public IDesigner.IEditableHelixType* op_MemberSelection()
	{
		IDesigner.IEditableHelixType* result = *(IDesigner.IEditableHelixType**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	public void reset()
	{
		// The view model calls this in ReleaseNativeModel, before Dispose frees the block.
		NativeMethods.ResetHelixTypeAccessor(pPtr);
		GC.KeepAlive(this);
	}

	protected void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Both branches free the same block through the same call.
			ReleasePointer();
		}
		else
		{
			FinalizePointer();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe HelixTypeAccessor(IDesigner.IEditableHelixType* p) => pPtr = Module1.Block<NativeLayouts.NativeHelixTypeAccessor>(p);
	private unsafe void ReleasePointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}

public sealed unsafe partial class HelixTypeObserver : IDisposable
{
	private NativeLayouts.Block16Int046* pPtr;

	public void reset()
	{
		NativeMethods.ResetHelixTypeObserver(pPtr);
		GC.KeepAlive(this);
	}

	protected void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleasePointer();
		}
		else
		{
			FinalizePointer();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The pointer given here is the registration returned by Module1.Observe in
	/// HelixTypeModelViewModel.
	/// </summary>
	public unsafe HelixTypeObserver(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int046>(p);
	private unsafe void ReleasePointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}

public sealed unsafe partial class ValueObserver : IDisposable
{
	private NativeLayouts.Block16Int026* pPtr;

	public ManagedUI.Interop.NativeValueObserver* op_MemberSelection()
	{
		// The block's first word is the native observer; EditableValueViewModel passes it to
		// DetachValueObserver before calling reset.
		ManagedUI.Interop.NativeValueObserver* result = *(ManagedUI.Interop.NativeValueObserver**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	public void reset()
	{
		NativeMethods.ResetValueObserver(pPtr);
		GC.KeepAlive(this);
	}

	protected void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleasePointer();
		}
		else
		{
			FinalizePointer();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The pointer comes from Module1.ObserveValues for one named host list.
	/// </summary>
	public unsafe ValueObserver(ManagedUI.Interop.NativeValueObserver* p) => pPtr = Module1.Block<NativeLayouts.Block16Int026>(p);
	private unsafe void ReleasePointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}

public sealed unsafe partial class CustomGeometryAccessor : IDisposable
{
	private NativeLayouts.NativeCustomGeometryAccessor* pPtr;

	public IDesigner.IEditableCustomGeometrySource* GetModel()
	{
		// Read from the block's first word at each call; RawNativeModel in
		// CustomGeometrySourceViewModel gets the model through here.
		IDesigner.IEditableCustomGeometrySource* result = *(IDesigner.IEditableCustomGeometrySource**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	public IDesigner.IEditableCustomGeometrySource* op_MemberSelection()
	{
		IDesigner.IEditableCustomGeometrySource* result = *(IDesigner.IEditableCustomGeometrySource**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	public void reset()
	{
		// Called from ReleaseNativeModel after the destroyers have run; the block itself remains
		// until Dispose.
		NativeMethods.ResetCustomGeometryAccessor(pPtr);
		GC.KeepAlive(this);
	}

	protected void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleasePointer();
		}
		else
		{
			FinalizePointer();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe CustomGeometryAccessor(IDesigner.IEditableCustomGeometrySource* p) => pPtr = Module1.Block<NativeLayouts.NativeCustomGeometryAccessor>(p);
	private unsafe void ReleasePointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}

public sealed unsafe partial class CustomGeometryObserver : IDisposable
{
	/// <summary>
	/// Holds the registration returned by Module1.Observe for a custom geometry source.
	/// </summary>
	private NativeLayouts.Block16Int045* pPtr;

	public void reset()
	{
		NativeMethods.ResetCustomGeometryObserver(pPtr);
		GC.KeepAlive(this);
	}

	protected void Dispose(bool disposing)
	{
		if (disposing)
		{
			// The disposing and the non-disposing paths both free the block.
			ReleasePointer();
		}
		else
		{
			FinalizePointer();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe CustomGeometryObserver(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int045>(p);
	private unsafe void ReleasePointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}
