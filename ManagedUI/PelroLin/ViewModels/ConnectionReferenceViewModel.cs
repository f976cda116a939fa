using ManagedUI.Data;
using ManagedUI.Interop;
using PelroLin.Implementations;
using System;
using System.Linq;

namespace PelroLin.ViewModels
{
    /// <summary>
    /// Represents the ConnectionReferenceViewModel.
    /// </summary>
    public partial class ConnectionReferenceViewModel : ConnectionReferenceModelBase
    {
        /// <summary>
        /// Makes repeated Dispose(true) calls return early; base.Dispose is still reached through
        /// the finally block.
        /// </summary>
        private bool m_IsDisposed;

        /// <summary>
        ///  Called from <see cref="object.Finalize"/> and dispose methods to free resources.
        /// </summary>
        /// <param name="disposing">Indicates whether the method call comes from a dispose method { true: from Dispose(), false: a destructor }.</param>
        /// <remarks>
        /// <para>Derived classes should override this method to dispose <see cref="IDisposable"/> fields and invoke <c>base.Dispose(disposing)</c>.</para>
        /// <para>To dispose of managed resources: This method is invoked by the public Dispose method and the <see cref="object.Finalize"/> method. When the disposing parameter is <b>true</b>, this method disposes of the resources held by any managed objects that implement the IDisposable interface (e.g. other ViewModels, Commands).</para>
        /// <para>When this method is being invoked by the <c>Finalize</c>, then the disposing method should be <b>false</b>.</para>
        /// <para>This method can also be invoked from inside derived classes to dispose of managed resources. However, it does not dispose of unmanaged resources held by the current class.</para>
        /// <para>To dispose of unmanaged resources: the class must override the <see cref="object.Finalize"/> method.</para>
        /// </remarks>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // The finalizer path skips the managed state and only calls the base.
            if (disposing)
            {
                try
                {
                    if (m_IsDisposed) return;
                    m_IsDisposed = true;
                }
                finally
                {	
                    // Call base's Dispose
                    base.Dispose(disposing);
                }
            }
            else
            {
                // The empty try keeps base.Dispose inside a finally block, matching the disposing
                // path.
                try
                {
                }
                finally
                {
                    // Call base's Dispose
                    base.Dispose(disposing);
                }
            }
        }
    }
}
