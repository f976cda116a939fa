/*
 * Releases a native pointer held by a disposable helper, with both the disposing and the
 * non-disposing path passing it to Module1.Deallocate.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal unsafe class NativeHandle : context_node_base, IDisposable
    {
        private sbyte* _ptr;

        private void __dispose()
        {
            Module1.Deallocate((void*)_ptr);
            GC.KeepAlive(this);
        }

        private void __finalize()
        {
            Module1.Deallocate((void*)_ptr);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in the same Deallocate call, so release does not depend on which
            // path is taken.
            if (disposing)
                __dispose();
            else
                __finalize();
            return;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
            return;
        }
    }
}
