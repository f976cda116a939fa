/*
 * Owns the native block that Module1.Block returns for a model observer.
 * NativeGeometryTabViewModelBase holds one for the observer it registers, and disposes it after
 * releasing the model but before the tab handle. It exposes no pointer accessor, only reset and
 * Dispose. Both dispose paths free the block with Module1.Free.
 */
#pragma warning disable 1591

namespace ManagedUI.Interop
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using NativeLayouts;

    public sealed partial class NativeModelObserverHandle : IDisposable
    {
        /// <summary>
        /// The observer's block; nothing outside this class reads it.
        /// </summary>
        private unsafe Block16Int038* pPtr;

        ~NativeModelObserverHandle()
        {
            this.Dispose(false);
        }

        public unsafe void reset()
        {
            global::NativeMethods.ResetModelObserverSlot(pPtr);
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

        public unsafe NativeModelObserverHandle(void* p) => pPtr = Module1.Block<Block16Int038>(p);
        private unsafe void ReleaseNativeHandle() => Module1.Free(ref pPtr);
        private unsafe void FinalizeNativeHandle() => Module1.Free(ref pPtr);
    }
}

#pragma warning restore 1591
