/*
 * Owns a pointer to a native block built by Module1.Block from an IDesignerDimension pointer and
 * hands that dimension back on request. Dispose and the finalizer make the same Module1.Free call
 * on the field.
 */
using System;
using Cnc.Tool.Applets.Observable;
using NativeLayouts;

public sealed unsafe partial class DesignerDimensionHandle : IDisposable
{
	private NativeDesignerDimension* pPtr;

	public IDesignerDimension* GetDimension()
	{
		// Reads the first pointer-sized field of the block as the dimension; op_MemberSelection
		// reads the same field.
		return *(IDesignerDimension**)pPtr;
	}

	public IDesignerDimension* op_MemberSelection()
	{
		return *(IDesignerDimension**)pPtr;
	}

	public void reset()
	{
		Module1.ResetDimensionHolder(pPtr);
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

	~DesignerDimensionHandle()
	{
		Dispose(false);
	}

	public unsafe DesignerDimensionHandle(IDesignerDimension* p) => pPtr = Module1.Block<NativeDesignerDimension>(p);
	private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
	private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}
