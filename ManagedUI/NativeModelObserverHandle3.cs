/*
 * Owns a native block that Module1.Block builds around the observer pointer
 * NativeModelViewModelBase2 gets from Module1.Observe. reset hands the block to the native
 * observer reset, and Dispose frees it through Module1.Free. The view model disposes this handle
 * after OnDispose and before its model handle.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

/// <summary>
///     Owns the native observer of the designer model.
/// </summary>
public sealed partial class NativeModelObserverHandle3 : IDisposable {
        private unsafe NativeLayouts.Block16Int041* pPtr;

        public unsafe void reset() {
            NativeMethods.ResetModelObserver(this.pPtr);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Both branches call Module1.Free on the same field, so the flag does not change the
        /// outcome here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool isManual) {
            if(isManual != false) {
                this.ReleaseManaged();
            }
            else {
                this.ReleaseUnmanaged();
            }
        }

        public void Dispose() {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        public unsafe NativeModelObserverHandle3(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int041>(p);
        private unsafe void ReleaseManaged() => Module1.Free(ref pPtr);
        private unsafe void ReleaseUnmanaged() => Module1.Free(ref pPtr);
    }
