/*
 * Wraps native blocks in two disposable handles, one for a threading parameters model and one for
 * its observer. Each constructor passes the raw pointer to Module1.Block and keeps the result in
 * pPtr. Later, reset and Dispose hand that same pointer back to Module1. The parameters handle can
 * also read the model pointer out of its block.
 */
#pragma warning disable 109

using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using NativeLayouts;
using System.Windows;

				
public sealed partial class CommonThreadingParametersHandle : IDisposable
{
	private unsafe NativeLayouts.NativeCommonThreadingParameters *pPtr;
			
	public unsafe ICommonThreadingParameters *GetModelPointer()
	{
		// The first eight bytes of the block are read as the address of the model and
		// reinterpreted as the interface pointer.
		long l = *(long *)(pPtr);
		// Keeps this handle reachable until pPtr has been read.
		GC.KeepAlive(this);
		return (ICommonThreadingParameters *)(l);
	}
	
	/// <summary>
	/// Returns the same pointer as GetModelPointer.
	/// </summary>
	public unsafe ICommonThreadingParameters *op_MemberSelection()
	{
		long l = *(long *)(pPtr);
		GC.KeepAlive(this);
		return (ICommonThreadingParameters *)(l);
	}
	
	public unsafe void reset()
	{
		// Hands the block to Module1 to reset in place; pPtr stays assigned, and Dispose still
		// frees the block afterwards.
		global::Module1.ResetCommonThreadingParameters(pPtr);
		GC.KeepAlive(this);
	}
		
	#region Finalize, Dispose
	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)]  bool disposing)
	{
		// Both branches end in Module1.Free on pPtr.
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
		
	public unsafe CommonThreadingParametersHandle(void* p) => pPtr = Module1.Block<NativeLayouts.NativeCommonThreadingParameters>(p);
	private unsafe void disposing_call_Finalize() => Module1.Free(ref pPtr);
	private unsafe void destructing_call_Finalize() => Module1.Free(ref pPtr);
}

public sealed partial class CommonThreadingObserverHandle : IDisposable
{
	private unsafe NativeLayouts.Block16Int062 *pPtr;
			
	public unsafe void reset()
	{
		global::Module1.ResetCommonThreadingObserver(pPtr);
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
		
	public unsafe CommonThreadingObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int062>(p);
	private unsafe void disposing_call_Finalize() => Module1.Free(ref pPtr);
	private unsafe void destructing_call_Finalize() => Module1.Free(ref pPtr);
}
