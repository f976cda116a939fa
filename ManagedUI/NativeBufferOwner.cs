/*
 * Wraps a NativeBuffer pointer in a 16-byte holder allocated through Module1 and returns the
 * buffer again through GetValue. Dispose and the finalizer make the same Free call.
 */
using System;
using NativeLayouts;

public sealed unsafe partial class NativeBufferOwner : IDisposable
{
	private Block16Int095* pPtr;

	public NativeBufferOwner(NativeBuffer* buffer)
	{
		Block16Int095* block = (Block16Int095*)Module1.AllocateMemory(16ul);
		bool constructed = false;
		Block16Int095* holder;
		try
		{
			if (block != null)
				holder = Module1.ConstructBufferHolder(block, buffer);
			else
				holder = null;
			constructed = true;
		}
		finally
		{
			// If ConstructBufferHolder throws, constructed stays false, the 16 bytes go back
			// through delete, the exception continues, and pPtr is never set. When the allocation
			// returns null, pPtr ends up null with no exception.
			if (!constructed)
				Module1.delete((void*)block, 16ul);
		}
		pPtr = holder;
	}

	public NativeBuffer* GetValue()
	{
		return *(NativeBuffer**)pPtr;
	}

	public void reset()
	{
		Module1.ResetBufferHolder(pPtr);
	}

	private void Dispose(bool disposing)
	{
		if (disposing)
			ReleaseOnDispose();
		else
			ReleaseOnFinalize();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	~NativeBufferOwner()
	{
		Dispose(false);
	}

	private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
	private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
