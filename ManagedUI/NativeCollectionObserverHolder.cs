/*
 * Owns a native block made by Module1.Block from a collection observer pointer and hands that
 * pointer back on request. GetPointer and op_MemberSelection both read the pointer stored at the
 * start of the block. reset passes the block to Module1.Reset, and both dispose paths free it
 * through Module1.Free.
 */
using ManagedUI.Interop;
using NativeLayouts;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeCollectionObserverHolder : IDisposable
{
	private unsafe Block16Int002* pPtr;

	public unsafe ManagedUI.Interop.NativeCollectionObserver* GetPointer()
	{
		// Reads the first pointer-sized slot of the block; GC.KeepAlive keeps this object
		// reachable until the read is done.
		ManagedUI.Interop.NativeCollectionObserver* result = *(ManagedUI.Interop.NativeCollectionObserver**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	[SpecialName]
	public unsafe ManagedUI.Interop.NativeCollectionObserver* op_MemberSelection()
	{
		// Returns the same value as GetPointer.
		ManagedUI.Interop.NativeCollectionObserver* result = *(ManagedUI.Interop.NativeCollectionObserver**)pPtr;
		GC.KeepAlive(this);
		return result;
	}

	public unsafe void reset()
	{
		Module1.Reset(pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Both branches free the same block through Module1.Free.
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

	public unsafe NativeCollectionObserverHolder(ManagedUI.Interop.NativeCollectionObserver* p) => pPtr = Module1.Block<Block16Int002>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
