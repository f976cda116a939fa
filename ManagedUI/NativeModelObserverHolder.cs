/*
 * Holds the native block made from an observer result, with no getter: reset and Module1.Free on
 * dispose are the only operations on it.
 */
using NativeLayouts;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public sealed partial class NativeModelObserverHolder : IDisposable
{
	private unsafe Block16Int035* pPtr;

	public unsafe void reset()
	{
		Module1.Reset(pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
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

	/// <summary>
	/// Takes an untyped pointer, as ViewModelBase passes the result of Module1.Observe.
	/// </summary>
	public unsafe NativeModelObserverHolder(void* p) => pPtr = Module1.Block<Block16Int035>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}
