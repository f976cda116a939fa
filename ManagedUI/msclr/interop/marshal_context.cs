/*
 * Keeps a list of objects whose lifetime is tied to this context and disposes the disposable ones
 * when the context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    /// <summary>
    /// Collects objects whose lifetime ends with this context; disposable ones are disposed with it.
    /// </summary>
    internal class marshal_context : IDisposable
    {
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        private void __dispose()
        {
            // Items are disposed in list order, first to last; items that do not implement
            // IDisposable are skipped and stay in the list.
            foreach (object item in _clean_up_list)
            {
                IDisposable disposable = item as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            GC.KeepAlive(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path does any work; with disposing false nothing in the list is
            // touched.
            if (disposing)
                __dispose();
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
