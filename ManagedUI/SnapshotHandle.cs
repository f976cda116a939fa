/*
 * Keeps a native block built from an untyped pointer and offers only reset and release. Dispose
 * and the finalizer both pass the field by reference to Module1.Free.
 */
using System;
using NativeLayouts;

public sealed unsafe partial class SnapshotHandle : IDisposable
{
	private Block16Int057* pPtr;

	public void reset()
	{
		Module1.ResetSnapshotHolder(pPtr);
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

	~SnapshotHandle()
	{
		Dispose(false);
	}

	public unsafe SnapshotHandle(void* p) => pPtr = Module1.Block<Block16Int057>(p);
	private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
	private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
