/*
 * Copies a managed string into unmanaged memory and frees that memory again on either dispose
 * path.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    /// <summary>
    /// Copies a managed string into unmanaged global memory and frees it again on dispose.
    /// </summary>
    internal class HGlobalStringMarshaler : context_node_base, IDisposable
    {
        private IntPtr _ip;

        public unsafe HGlobalStringMarshaler(char** _to_object, string _from_object)
        {
            // StringToHGlobalUni writes UTF-16 with a terminating null character, so "ab" takes 6
            // bytes; for a null string it returns IntPtr.Zero.
            IntPtr ip = Marshal.StringToHGlobalUni(_from_object);
            // The caller receives this buffer through _to_object and can use it until this object
            // frees it on dispose.
            _ip = ip;
            *_to_object = (char*)_ip.ToPointer();
            GC.KeepAlive(this);
        }

        private void __dispose()
        {
            __finalize();
        }

        private void __finalize()
        {
            // The check skips freeing when the constructor was given a null string and no buffer
            // exists.
            if (_ip != IntPtr.Zero)
                Marshal.FreeHGlobal(_ip);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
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
