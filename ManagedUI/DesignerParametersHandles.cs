/*
 * Pairs a designer parameters model handle with an observer handle. Each owns a native block that
 * Module1.Block builds from the pointer given to its constructor. Model code reaches the native
 * interface through GetModelPointer, while reset and Dispose return the block to Module1 for
 * resetting or freeing.
 */
#pragma warning disable 109

using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using NativeLayouts;
using System.Windows;

				
public sealed partial class DesignerParametersHandle : IDisposable
{
	private unsafe NativeLayouts.NativeDesignerParameters *pPtr;
			
	public unsafe IDesignerParameters *GetModelPointer()
	{
		// The address read here is the one DesignerParametersModelBase exposes as RawNativeModel.
		long l = *(long *)(pPtr);
		GC.KeepAlive(this);
		return (IDesignerParameters *)(l);
	}
	
	public unsafe IDesignerParameters *op_MemberSelection()
	{
		long l = *(long *)(pPtr);
		GC.KeepAlive(this);
		return (IDesignerParameters *)(l);
	}
	
	public unsafe void reset()
	{
		global::Module1.ResetDesignerParameters(pPtr);
		GC.KeepAlive(this);
	}
		
	#region Finalize, Dispose
	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)]  bool disposing)
	{
		// Dispose(true) comes from the public Dispose; either value frees the same block through
		// Module1.Free.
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
	/// Receives the IDesignerParameters pointer that DesignerParametersModelBase passes in
	/// directly, without wrapping it first.
	/// </summary>
	public unsafe DesignerParametersHandle(void* p) => pPtr = Module1.Block<NativeLayouts.NativeDesignerParameters>(p);
	private unsafe void disposing_call_Finalize() => Module1.Free(ref pPtr);
	private unsafe void destructing_call_Finalize() => Module1.Free(ref pPtr);
}

public sealed partial class DesignerParametersObserverHandle : IDisposable
{
	private unsafe NativeLayouts.Block16Int064 *pPtr;
			
	public unsafe void reset()
	{
		global::Module1.ResetDesignerParametersObserver(pPtr);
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
		// Calling KeepAlive after SuppressFinalize keeps this handle reachable until both calls
		// have returned.
		GC.KeepAlive(this);
	}					
	#endregion
		
	public unsafe DesignerParametersObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int064>(p);
	private unsafe void disposing_call_Finalize() => Module1.Free(ref pPtr);
	private unsafe void destructing_call_Finalize() => Module1.Free(ref pPtr);
}
