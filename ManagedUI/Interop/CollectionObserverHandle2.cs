/*
 * Owns the native block that holds a value-collection observer, and gives access to the collection
 * pointer kept at the start of that block. EditableTaperStyleViewModel2 makes one handle per
 * observed list. It reads the pointer through op_MemberSelection to detach the observer, calls
 * reset, and then disposes the handle. The block is freed through Module1.Free on both the Dispose
 * path and the finalizer path.
 */
#pragma warning disable 1591

namespace ManagedUI.Interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using NativeLayouts;

    public sealed partial class CollectionObserverHandle2 : IDisposable
    {
        /// <summary>
        /// The block that Module1.Block returns for the constructor's pointer; its first
        /// pointer-sized slot holds the collection pointer.
        /// </summary>
        private unsafe Block16Int021* pPtr;

        ~CollectionObserverHandle2()
        {
            this.Dispose(false);
        }

        [SpecialName]
        public unsafe ManagedUI.Interop.NativeValueCollection* op_MemberSelection()
        {
            // Reads the block's first slot as a collection pointer. The KeepAlive after it keeps
            // the handle from being finalized, which would free the block, before this read is
            // done.
            ManagedUI.Interop.NativeValueCollection* value = *(ManagedUI.Interop.NativeValueCollection**)pPtr;
            GC.KeepAlive(this);
            return value;
        }

        public unsafe void reset()
        {
            global::NativeMethods.ResetCollectionObserverSlot(pPtr);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            if (disposing)
            {
                ReleaseNativeHandle();
            }
            else
            {
                FinalizeNativeHandle();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        public unsafe CollectionObserverHandle2(ManagedUI.Interop.NativeValueCollection* p) => pPtr = Module1.Block<Block16Int021>(p);
        private unsafe void ReleaseNativeHandle() => Module1.Free(ref pPtr);
        private unsafe void FinalizeNativeHandle() => Module1.Free(ref pPtr);
    }
}

#pragma warning restore 1591
