/*
 * Allocates a native block with Module1.Block that holds the importer pointer, and frees it with
 * Module1.Free when disposed. GetToolImporter and op_MemberSelection both read the pointer stored
 * at the block's start.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

/// <summary>
/// Owns a pointer to the native tool importer.
/// </summary>
public sealed unsafe partial class ToolImporterHandle : IDisposable
{
	private NativeLayouts.Block16Pub08* pPtr;

	public IToolImporter* GetToolImporter()
	{
		// pPtr is read as a pointer to a pointer: the block's first field holds the importer
		// pointer.
		IToolImporter* importer = *(IToolImporter**)pPtr;
		GC.KeepAlive(this);
		return importer;
	}

	[SpecialName]
	public IToolImporter* op_MemberSelection()
	{
		IToolImporter* importer = *(IToolImporter**)pPtr;
		GC.KeepAlive(this);
		return importer;
	}

	public void reset()
	{
		NativeMethods.ResetToolImporterHandle(pPtr);
		GC.KeepAlive(this);
	}

	[HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Both branches call Module1.Free on the same field, so the block is released the same way
		// on either path.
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

	public unsafe ToolImporterHandle(IToolImporter* p) => pPtr = Module1.Block<NativeLayouts.Block16Pub08>(p);
	private unsafe void DisposeManagedResources() => Module1.Free(ref pPtr);
	private unsafe void ReleaseNativeResources() => Module1.Free(ref pPtr);
}
