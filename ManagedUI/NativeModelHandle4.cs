/*
 * Keeps an IConnection pointer inside a native block made by Module1.Block, hands it back on
 * request, and releases the block on disposal. GetConnection and op_MemberSelection return the
 * same value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cnc.Tool.Applets.Observable;

public sealed partial class NativeModelHandle4 : global::System.IDisposable
{
	private unsafe global::NativeLayouts.ConnectionPtrBlock* pPtr;

	public unsafe IConnection* GetConnection()
	{
		// Treats the block as a pointer to a pointer, so the connection is read from its first
		// pointer-sized slot. KeepAlive holds the handle reachable until the read is done.
		IConnection* result = *(IConnection**)this.pPtr;
		global::System.GC.KeepAlive(this);
		return result;
	}

	[SpecialName]
	public unsafe IConnection* op_MemberSelection()
	{
		IConnection* result = *(IConnection**)this.pPtr;
		global::System.GC.KeepAlive(this);
		return result;
	}

	public unsafe void reset()
	{
		// Resets the connection inside the block through NativeMethods; pPtr is unchanged and is
		// freed only by Dispose.
		global::NativeMethods.ResetConnection(this.pPtr);
		global::System.GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		// Either branch frees the block via Free, with the field passed by ref.
		if (A_0)
		{
			this.__nativeDispose();
		}
		else
		{
			this.__nativeFinalize();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		global::System.GC.SuppressFinalize(this);
		global::System.GC.KeepAlive(this);
	}

	public unsafe NativeModelHandle4(IConnection* p) => pPtr = Module1.Block<global::NativeLayouts.ConnectionPtrBlock>(p);
	private unsafe void __nativeDispose() => Module1.Free(ref pPtr);
	private unsafe void __nativeFinalize() => Module1.Free(ref pPtr);
}
