using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using PelroLin.ViewModels.MillToolDesigner;


namespace ManagedUI.Interop
{
    /// <summary>
    /// Thread-form editor that parses assigned enum names; Value here is its own auto-property, not
    /// the base field.
    /// </summary>
    public class ThreadFormValueEditor:ThreadFormValueEditorBase
    {
        private bool m_IsDisposed;

        private ICommand m_AssignValueCommand;

        [DisplayName("AssignValueCommand")]
        [Browsable(false)]
        public ICommand AssignValueCommand
        {
            get
            {
                return m_AssignValueCommand;
            }
        }

        private void DestroyAssignValueCommandProperty()
        {
            // Marks teardown before the command is cleared and notified.
            m_InPropertyDestroyer=true;
            ICommand editableCommand=m_AssignValueCommand;
            m_AssignValueCommand=null;
            RaisePropertyChanged("AssignValueCommand");
            IDisposable asDisposable=editableCommand as IDisposable;
            if (asDisposable!=null)
            {
                asDisposable.Dispose();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// This auto-property hides the base storage, so the base getter and DebuggerDisplay both
        /// see this value.
        /// </summary>
        public override DesignerViewModel.ThreadForm Value
        {
            get;
            set;
        }

        private void  OnAssignValueCommand(string value)
        {
            // Parsing throws ArgumentException for unknown names and ArgumentNullException for
            // null; nothing is caught, so the caller sees the failure.
            Value=(DesignerViewModel.ThreadForm)Enum.Parse(DesignerViewModel.ThreadForm.UnifiedNational.GetType(), value);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // base.Dispose runs in finally so native releases happen even if the local step fails.
            if (disposing)
            {
                try
                {
                    if (!m_IsDisposed)
                    {
                        m_IsDisposed=true;
                    }

                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
