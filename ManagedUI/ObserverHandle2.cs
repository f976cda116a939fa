/*
 * Holds a native block built from a ModelProxy pointer. GetPointer and op_MemberSelection both
 * read the proxy from its first field. StringValueCollection checks that value for null before
 * raising events.
 */
using System;
using ManagedUI.Interop;
using NativeLayouts;

public sealed unsafe partial class ObserverHandle2 : IDisposable
{
	private Block16Int014* pPtr;

	public ModelProxy* GetPointer()
	{
		return *(ModelProxy**)pPtr;
	}

	public ModelProxy* op_MemberSelection()
	{
		return *(ModelProxy**)pPtr;
	}

	public void reset()
	{
		Module1.ResetObserverHolder(pPtr);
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

	~ObserverHandle2()
	{
		Dispose(false);
	}

	public unsafe ObserverHandle2(ModelProxy* p) => pPtr = Module1.Block<Block16Int014>(p);
	private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
	private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
