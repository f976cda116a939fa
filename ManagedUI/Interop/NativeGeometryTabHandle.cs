/*
 * Owns the native block holding the IGeometryTab pointer for NativeGeometryTabViewModelBase. That
 * class reads the tab through @get for RawNativeModel, calls reset while releasing the model, and
 * disposes the handle last. Both the Dispose path and the finalizer path free the block through
 * Module1.Free, so a handle that is never disposed still frees it when finalized.
 */
#pragma warning disable 1591

namespace ManagedUI.Interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using NativeLayouts;

    public sealed partial class NativeGeometryTabHandle : IDisposable
    {
        /// <summary>
        /// The block Module1.Block returns for the tab pointer; its first pointer-sized slot holds
        /// that pointer.
        /// </summary>
        private unsafe GeometryTabSlot* pPtr;

        ~NativeGeometryTabHandle()
        {
            this.Dispose(false);
        }

        public unsafe global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab* @get()
        {
            // @get and op_MemberSelection read the same slot and return the same pointer.
            // KeepAlive stops the finalizer from freeing the block before the read completes.
            global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab* value = *(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab**)pPtr;
            GC.KeepAlive(this);
            return value;
        }

        [SpecialName]
        public unsafe global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab* op_MemberSelection()
        {
            global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab* value = *(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab**)pPtr;
            GC.KeepAlive(this);
            return value;
        }

        public unsafe void reset()
        {
            // Called by the view model's ReleaseNativeModel after the property destroyers have
            // run.
            global::NativeMethods.ResetGeometryTabSlot(pPtr);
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

        public unsafe NativeGeometryTabHandle(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab* p) => pPtr = Module1.Block<GeometryTabSlot>(p);
        private unsafe void ReleaseNativeHandle() => Module1.Free(ref pPtr);
        private unsafe void FinalizeNativeHandle() => Module1.Free(ref pPtr);
    }
}

#pragma warning restore 1591
