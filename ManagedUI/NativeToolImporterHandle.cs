/*
 * Wraps a block allocated by Module1.Block from an importer pointer, and reads the importer
 * pointer back from the first pointer-sized slot of that block. reset hands the block to native
 * code, and either disposal path frees it.
 */
using ManagedUI.Interop;

using PelroLin.Interop;

using Standard;

using System;

using System.Runtime.CompilerServices;

using System.Runtime.ExceptionServices;


using System.Security;

#nullable enable

public sealed partial class NativeToolImporterHandle : IDisposable
{
    private unsafe NativeBlock16N06* pPtr;
    public unsafe IToolImporter* GetImporter()
    {
        // Reads the first pointer-sized value stored at the block start as the importer pointer;
        // KeepAlive holds the handle until the read completes.
        IToolImporter* importer = *(IToolImporter**)pPtr;
        GC.KeepAlive(this);
        return importer;
    }

    [SpecialName]
    public unsafe IToolImporter* op_MemberSelection()
    {
        IToolImporter* importer = *(IToolImporter**)pPtr;
        GC.KeepAlive(this);
        return importer;
    }

    public unsafe void reset()
    {
        global::NativeModule.ResetToolImporterHandle(pPtr);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected void Dispose(bool disposing)
    {
        if (disposing) {
            DestroyHandle();
        } else {
            FinalizeHandle();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    public unsafe NativeToolImporterHandle(IToolImporter* p) => pPtr = Module1.Block<NativeBlock16N06>(p);
    private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
    private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
