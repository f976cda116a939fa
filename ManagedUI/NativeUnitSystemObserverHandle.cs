/*
 * Owns a native block that Module1.Block builds around the observer pointer
 * EditableUnitSystemViewModel3 gets from Module1.Observe. That observer is given
 * RaisePropertyChanged, so host value changes surface as PropertyChanged under their names.
 * Dispose frees the block through Module1.Free. The view model disposes this handle after
 * OnDispose and before the unit system handle.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

/// <summary>
///     Owns the native observer of the unit system model.
/// </summary>
public sealed partial class NativeUnitSystemObserverHandle : IDisposable {
        #region FIELDS

        /// <summary>
        ///     Pointer to the native observer.
        /// </summary>
        private unsafe NativeLayouts.Block16Int040* pPtr;

        #endregion // FIELDS

        /// <summary>
        ///     Resets the instance.
        /// </summary>
        public unsafe void reset() {
            // pPtr is passed by value and stays set, so a later Dispose still frees the block.
            NativeMethods.ResetUnitSystemObserver(this.pPtr);
            System.GC.KeepAlive(this);
        }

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

        public unsafe NativeUnitSystemObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int040>(p);
        private unsafe void ReleaseManaged() => Module1.Free(ref pPtr);
        private unsafe void ReleaseUnmanaged() => Module1.Free(ref pPtr);
    }
