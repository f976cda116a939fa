/*
 * Owns the native block holding the IEditableTaperStyle pointer for NativeTaperStyleViewModelBase.
 * That class reads the pointer through @get to serve RawNativeModel, calls reset while releasing
 * the model, and disposes the handle last. The Dispose path and the finalizer path both free the
 * block through Module1.Free, so a handle that is never disposed still frees it when finalized.
 */
#pragma warning disable 1591

namespace ManagedUI.Interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using NativeLayouts;

    public sealed partial class NativeTaperStyleHandle : IDisposable
    {
        /// <summary>
        /// The block Module1.Block returns for the taper-style pointer; its first pointer-sized
        /// slot holds that pointer.
        /// </summary>
        private unsafe NativeTaperStyle* pPtr;

        ~NativeTaperStyleHandle()
        {
            this.Dispose(false);
        }

        public unsafe global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle* @get()
        {
            // Reads the block's first slot. KeepAlive stops the finalizer from freeing the block
            // before the read completes.
            global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle* value = *(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle**)pPtr;
            GC.KeepAlive(this);
            return value;
        }

        [SpecialName]
        public unsafe global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle* op_MemberSelection()
        {
            // Returns the same pointer as @get, from the same slot.
            global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle* value = *(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle**)pPtr;
            GC.KeepAlive(this);
            return value;
        }

        public unsafe void reset()
        {
            // Called by the view model's ReleaseNativeModel after the property destroyers have
            // run.
            global::NativeMethods.ResetTaperStyleSlot(pPtr);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // Both branches end in the same Module1.Free call.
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

        public unsafe NativeTaperStyleHandle(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle* p) => pPtr = Module1.Block<NativeTaperStyle>(p);
        private unsafe void ReleaseNativeHandle() => Module1.Free(ref pPtr);
        private unsafe void FinalizeNativeHandle() => Module1.Free(ref pPtr);
    }
}

#pragma warning restore 1591
