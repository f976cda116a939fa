/*
 * Two handle classes, each owning one 16-byte block from Module1.Block whose first 8 bytes hold a
 * native pointer. MillDetailsPaneHandle reads that pointer back out; ModelObserverImplHandle swaps
 * it with reset, which releases the object held before. Both free their block through
 * Module1.Free, and Dispose(bool) has the same effect with true or false.
 */
using ManagedUI.Interop;
using PelroLin.Interop;
using Standard;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;

public sealed partial class MillDetailsPaneHandle : IDisposable
{
	/// <summary>
	/// Owned block: reset clears what it holds but keeps it allocated, while Dispose frees it and
	/// sets this field to null.
	/// </summary>
	private unsafe Standard.OpaqueBlock16_21* pPtr;

	public unsafe global::IMillDetailsPaneParameters* GetReference()
	{
		// Reads the first 8 bytes of the block as the pointer, so after reset this returns null.
		global::IMillDetailsPaneParameters* result = (global::IMillDetailsPaneParameters*)(*(long*)pPtr);
		GC.KeepAlive(this);
		return result;
	}

	[SpecialName]
	public unsafe global::IMillDetailsPaneParameters* op_MemberSelection()
	{
		global::IMillDetailsPaneParameters* result = (global::IMillDetailsPaneParameters*)(*(long*)pPtr);
		GC.KeepAlive(this);
		return result;
	}

	public unsafe void reset()
	{
		// Replace with null: a held object of this layer is disposed and its GCHandle freed, while
		// one whose handle targets a HostModel is only forgotten.
		Module1.Reset(pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([In] [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Both branches reach Module1.Free, which resets, frees and nulls pPtr, so a second
		// Dispose finds null and frees nothing.
		if (disposing)
		{
			ReleaseManagedResources();
			return;
		}
		ReleaseUnmanagedResources();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe MillDetailsPaneHandle(global::IMillDetailsPaneParameters* p) => pPtr = Module1.Block<Standard.OpaqueBlock16_21>(p);
	private unsafe void ReleaseManagedResources() => Module1.Free(ref pPtr);
	private unsafe void ReleaseUnmanagedResources() => Module1.Free(ref pPtr);
}
public sealed partial class ModelObserverImplHandle : IDisposable
{
	private unsafe Standard.NativeBlock16N29* pPtr;

	public unsafe void reset([In] ManagedUI.Interop.NativeModelProxy* ptr)
	{
		// Stores ptr first, then releases the old object only if it differs, so passing the
		// pointer already held releases nothing.
		Module1.Replace(pPtr, ptr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([In] [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseManagedResources();
			return;
		}
		ReleaseUnmanagedResources();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe ModelObserverImplHandle(ManagedUI.Interop.NativeModelProxy* p) => pPtr = Module1.Block<Standard.NativeBlock16N29>(p);
	private unsafe void ReleaseManagedResources() => Module1.Free(ref pPtr);
	private unsafe void ReleaseUnmanagedResources() => Module1.Free(ref pPtr);
}
