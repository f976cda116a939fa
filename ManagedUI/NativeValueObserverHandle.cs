/*
 * Owns a native block that Module1.Block builds around a value collection pointer from
 * Module1.ObserveValues. EditableUnitSystemValue creates one handle for StandardValues and one for
 * RecentValues, each adding and removing entries in the matching managed collection. When it
 * disposes, it first passes each collection pointer to ReleaseValueCollection and calls reset,
 * then disposes the recent handle before the standard one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

/// <summary>
///     Owns the native observer of a value collection.
/// </summary>
public sealed partial class NativeValueObserverHandle : IDisposable {
        private unsafe NativeLayouts.Block16Int023* pPtr;

        [SpecialName]
        public unsafe ManagedUI.Interop.NativeValueCollection2* op_MemberSelection() {
            ManagedUI.Interop.NativeValueCollection2* collection = *(ManagedUI.Interop.NativeValueCollection2**)this.pPtr;
            System.GC.KeepAlive(this);
            return collection;
        }

        public unsafe void reset() {
            NativeMethods.ResetValueObserver(this.pPtr);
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

        public unsafe NativeValueObserverHandle(ManagedUI.Interop.NativeValueCollection2* p) => pPtr = Module1.Block<NativeLayouts.Block16Int023>(p);
        private unsafe void ReleaseManaged() => Module1.Free(ref pPtr);
        private unsafe void ReleaseUnmanaged() => Module1.Free(ref pPtr);
    }
