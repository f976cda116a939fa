/*
 * Gives a connection reference model and its observer each a disposable handle over a native block
 * obtained from Module1.Block. The reference handle can read the model pointer stored at the start
 * of its block. Both handles can reset their block through Module1 and free it on Dispose.
 */
#pragma warning disable 109

using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using NativeLayouts;
using System.Windows;

				
public sealed partial class ConnectionReferenceHandle : IDisposable
{
	private unsafe NativeLayouts.NativeConnectionReference *pPtr;
			
	public unsafe IConnectionReference *GetModelPointer()
	{
		// Reads the block's first eight bytes as a 64-bit address, treating the layout type as if
		// it began with that pointer.
		long l = *(long *)(pPtr);
		GC.KeepAlive(this);
		return (IConnectionReference *)(l);
	}
	
	public unsafe IConnectionReference *op_MemberSelection()
	{
		long l = *(long *)(pPtr);
		GC.KeepAlive(this);
		return (IConnectionReference *)(l);
	}
	
	public unsafe void reset()
	{
		global::Module1.ResetConnectionReference(pPtr);
		GC.KeepAlive(this);
	}
		
	#region Finalize, Dispose
	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)]  bool disposing)
	{
		if (disposing)
		{
			disposing_call_Finalize();
		}
		else
		{
			destructing_call_Finalize();
		}
	}
	
	public void Dispose()
	{
		Dispose(true);
		// Takes the handle off the finalization queue once its block has been freed.
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}					
	#endregion
		
	public unsafe ConnectionReferenceHandle(void* p) => pPtr = Module1.Block<NativeLayouts.NativeConnectionReference>(p);
	private unsafe void disposing_call_Finalize() => Module1.Free(ref pPtr);
	private unsafe void destructing_call_Finalize() => Module1.Free(ref pPtr);
}

public sealed partial class ConnectionReferenceObserverHandle : IDisposable
{
	private unsafe NativeLayouts.Block16Int063 *pPtr;
			
	public unsafe void reset()
	{
		// Resets the observer's block in place without freeing it.
		global::Module1.ResetConnectionReferenceObserver(pPtr);
		GC.KeepAlive(this);
	}
		
	#region Finalize, Dispose
	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)]  bool disposing)
	{
		if (disposing)
		{
			disposing_call_Finalize();
		}
		else
		{
			destructing_call_Finalize();
		}
	}
	
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}					
	#endregion
		
	/// <summary>
	/// Module1.Block receives the pointer that ConnectionReferenceModelBase gets back from
	/// Module1.Observe.
	/// </summary>
	public unsafe ConnectionReferenceObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int063>(p);
	private unsafe void disposing_call_Finalize() => Module1.Free(ref pPtr);
	private unsafe void destructing_call_Finalize() => Module1.Free(ref pPtr);
}
