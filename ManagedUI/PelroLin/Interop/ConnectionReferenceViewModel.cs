/*
 * Extends the connection reference model with its own dispose flag, always passing disposal on to
 * the base class afterwards.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

namespace PelroLin.Interop
{
    public class ConnectionReferenceViewModel : ConnectionReferenceModel
    {
        /// <summary>
        /// Distinct from the base class's private flag with the same name; it guards only this
        /// class's step.
        /// </summary>
        bool m_IsDisposed;

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (!m_IsDisposed)
                    {
                        __dispose();
                        m_IsDisposed = true;
                    }
                }
                finally
                {
                    // Sits in a finally, so base disposal runs on every call, repeated ones
                    // included, even if __dispose throws.
                    base.Dispose(true);
                }
            }
            else try
            {
                __finalize();
            }
            finally
            {
                base.Dispose(false);
            }
            return;
        }

        void __dispose()
        {
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        void __finalize()
        {
        }
    }
}
