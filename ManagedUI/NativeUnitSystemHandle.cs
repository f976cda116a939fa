/*
 * Owns a native block that Module1.Block builds around the editable unit system pointer given to
 * EditableUnitSystemViewModel3. The block's first pointer-sized slot is read back as the unit
 * system. reset passes the block to the native unit system reset, and Dispose frees it through
 * Module1.Free. The view model calls reset in OnDispose after running every registered property
 * destroyer. It then disposes the model observer before this handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using Cnc.Tool.Applets.MillHolderDesigner.Observable;

/// <summary>
///     Owns the native editable unit system model.
/// </summary>
public sealed partial class NativeUnitSystemHandle : IDisposable {
        private unsafe NativeLayouts.NativeUnitSystem* pPtr;

        /// <summary>
        /// Value, HasErrors and IsInvalid reach the host through this pointer by way of
        /// RawNativeModel.
        /// </summary>
        public unsafe IDesigner.IEditableUnitSystem* GetUnitSystemPointer() {
            IDesigner.IEditableUnitSystem* unitSystem = *(IDesigner.IEditableUnitSystem**)this.pPtr;
            System.GC.KeepAlive(this);
            return unitSystem;
        }

        [SpecialName]
        public unsafe IDesigner.IEditableUnitSystem* op_MemberSelection() {
            IDesigner.IEditableUnitSystem* unitSystem = *(IDesigner.IEditableUnitSystem**)this.pPtr;
            System.GC.KeepAlive(this);
            return unitSystem;
        }

        /// <summary>
        /// The field is passed by value, so pPtr is unchanged and Dispose still frees the same
        /// block afterwards.
        /// </summary>
        public unsafe void reset() {
            NativeMethods.ResetUnitSystem(this.pPtr);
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

        public unsafe NativeUnitSystemHandle(IDesigner.IEditableUnitSystem* p) => pPtr = Module1.Block<NativeLayouts.NativeUnitSystem>(p);
        private unsafe void ReleaseManaged() => Module1.Free(ref pPtr);
        private unsafe void ReleaseUnmanaged() => Module1.Free(ref pPtr);
    }
