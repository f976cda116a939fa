/*
 * Allocates a native block with Module1.Block around the given pointer and frees it with
 * Module1.Free when disposed. reset passes the block to
 * NativeMethods.ResetToolItemCollectionHandle.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

/// <summary>
/// Owns a pointer to a native tool item collection.
/// </summary>
public sealed unsafe partial class ToolItemCollectionHandle : IDisposable
{
	private NativeLayouts.Block16Int090* pPtr;

	public void reset()
	{
		NativeMethods.ResetToolItemCollectionHandle(pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Both branches free the same block through Module1.Free.
		if (disposing)
		{
			DisposeManagedResources();
		}
		else
		{
			ReleaseNativeResources();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	public unsafe ToolItemCollectionHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int090>(p);
	private unsafe void DisposeManagedResources() => Module1.Free(ref pPtr);
	private unsafe void ReleaseNativeResources() => Module1.Free(ref pPtr);
}
