/*
 * Owns a native block that Module1.Block builds around the designer pointer. The block's first
 * pointer-sized slot is read back as the designer, reset passes the block to the native model
 * reset, and Dispose frees it through Module1.Free. NativeModelViewModelBase2 reads the designer
 * through GetModelPointer for RawNativeModel. It calls reset in OnDispose, once the property
 * destroyers have run, and disposes this handle last, after the model observer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using Cnc.Tool.Applets.MillHolderDesigner.Observable;

/// <summary>
///     Owns the native designer model.
/// </summary>
public sealed partial class NativeModelHandle7 : IDisposable {
        private unsafe NativeLayouts.NativeModel2* pPtr;

        public unsafe IDesigner* GetModelPointer() {
            IDesigner* model = *(IDesigner**)this.pPtr;
            System.GC.KeepAlive(this);
            return model;
        }

        [SpecialName]
        public unsafe IDesigner* op_MemberSelection() {
            IDesigner* model = *(IDesigner**)this.pPtr;
            System.GC.KeepAlive(this);
            return model;
        }

        /// <summary>
        /// The field is passed by value, so the block stays allocated after reset until Dispose
        /// frees it.
        /// </summary>
        public unsafe void reset() {
            NativeMethods.ResetNativeModel(this.pPtr);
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

        public unsafe NativeModelHandle7(IDesigner* p) => pPtr = Module1.Block<NativeLayouts.NativeModel2>(p);
        private unsafe void ReleaseManaged() => Module1.Free(ref pPtr);
        private unsafe void ReleaseUnmanaged() => Module1.Free(ref pPtr);
    }
