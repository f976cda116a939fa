/*
 * Helpers that keep unmanaged copies of managed data alive for a scope. A marshal_context keeps a
 * list of nodes and, when disposed, disposes each node that implements IDisposable, in list order.
 * MarshaledString copies a string into unmanaged memory and writes its address through the
 * caller's pointer. NativeBuffer holds a native buffer that it frees through Module1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr
{
    namespace interop
    {
        internal class context_node_base
        {
            public static bool _Needs_Context = true;
        }

        internal class NativeBuffer : context_node_base, IDisposable
        {
            private unsafe sbyte* _ptr;

            protected virtual unsafe void Dispose(bool disposing)
            {
                // Frees the buffer whatever the value of disposing.
                global::Module1.FreeMemory(_ptr);
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        internal class MarshaledString : context_node_base, IDisposable
        {
            private IntPtr _ip;

            public unsafe MarshaledString(char** toObject, string fromObject)
            {
                // Copies the string as null-terminated UTF-16 into HGlobal memory; a null string
                // gives IntPtr.Zero. The address written to the caller stays valid only until this
                // object is disposed.
                IntPtr ip = Marshal.StringToHGlobalUni(fromObject);
                _ip = ip;
                *toObject = (char*)_ip.ToPointer();
            }

            private void Release()
            {
                // Freeing is skipped when the string was null and no memory was allocated.
                if (_ip != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_ip);
                }
            }

            protected virtual void Dispose(bool disposing)
            {
                Release();
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        internal class marshal_context : IDisposable
        {
            internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

            protected virtual void Dispose(bool disposing)
            {
                // With disposing false the list is left alone.
                if (disposing)
                {
                    // Nodes are disposed in the order they were added; entries that do not
                    // implement IDisposable are skipped.
                    foreach (object node in _clean_up_list)
                    {
                        IDisposable disposable = node as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}
