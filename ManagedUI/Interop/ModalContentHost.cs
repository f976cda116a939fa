/*
 * Hosts an InsertAndDefinitionModalViewModel as the content of a modal dialog, which Content
 * exposes to the view through TypedContent. Disposal runs from the derived class down: the derived
 * Dispose disposes the typed content, then ModalContentHost marks itself disposed, then the
 * ModalContentBaseViewModel base runs. A ModalContentBaseViewModelStack disposes its contents this
 * way as it pops them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using ManagedUI.Interop;
using PelroLin.ViewModels;
using Standard;

namespace ManagedUI.Interop
{
    public abstract class ModalContentHost : ModalContentBaseViewModel, IDisposable
    {
        private bool m_IsDisposed;
        protected PelroLin.ViewModels.InsertAndDefinitionModalViewModel m_TypedContent;

        private void DisposeManaged()
        {
            // The flag makes a repeated Dispose skip DisposeNative.
            if (!this.m_IsDisposed)
            {
                this.DisposeNative();
                this.m_IsDisposed = true;
            }
        }

        private void DisposeNative()
        {
        }

        public override INotifyPropertyChanged Content
        {
            get
            {
                return this.TypedContent;
            }
        }

        public virtual PelroLin.ViewModels.InsertAndDefinitionModalViewModel TypedContent
        {
            get
            {
                return this.m_TypedContent;
            }
            set
            {
                this.m_TypedContent = value;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // With A_0 false only DisposeNative and the base run; m_IsDisposed is not set on that
            // path.
            if (A_0)
            {
                try
                {
                    this.DisposeManaged();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            try
            {
                this.DisposeNative();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}

namespace PelroLin.Interop
{
    public class InsertAndDefinitionModalContentViewModel : global::ManagedUI.Interop.ModalContentHost
    {
        private void DisposeTypedContent()
        {
            InsertAndDefinitionModalViewModel modalViewModel1 = this.m_TypedContent;
            // Null when no content was set, and then nothing is disposed. The field is not
            // cleared, so a later read of TypedContent still returns the disposed view model.
            if (modalViewModel1 != null)
            {
                modalViewModel1.Dispose();
            }
            GC.KeepAlive(this);
        }

        public override InsertAndDefinitionModalViewModel TypedContent
        {
            get
            {
                return this.m_TypedContent;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    this.DisposeTypedContent();
                    return;
                }
                finally
                {
                    // Runs after the return above, so the host's own disposal follows the
                    // content's even if disposing the content throws.
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
}
