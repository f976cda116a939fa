/*
 * Owns the block that Module1.Block returns for the observer NativeTaperStyleViewModelBase
 * registers on its taper style. It offers only reset and Dispose, and frees the block through
 * Module1.Free whether it is disposed or finalized. The view model disposes it after running its
 * property destroyers and before disposing the model handle.
 */
#pragma warning disable 1591

namespace ManagedUI.Interop
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using NativeLayouts;

    public sealed partial class NativeTaperStyleObserverHandle : IDisposable
    {
        /// <summary>
        /// The observer's block; nothing outside this class reads it.
        /// </summary>
        private unsafe Block16Int037* pPtr;

        ~NativeTaperStyleObserverHandle()
        {
            this.Dispose(false);
        }

        public unsafe void reset()
        {
            global::NativeMethods.ResetTaperStyleObserverSlot(pPtr);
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

        public unsafe NativeTaperStyleObserverHandle(void* p) => pPtr = Module1.Block<Block16Int037>(p);
        private unsafe void ReleaseNativeHandle() => Module1.Free(ref pPtr);
        private unsafe void FinalizeNativeHandle() => Module1.Free(ref pPtr);
    }
}

#pragma warning restore 1591
