/*
 * Exposes a native designer dimension to the UI as three commands and one editable number. The
 * constructor wraps one host handle: each command runs a named host action when executed, and
 * Value is built over the host child of that name. Every member gets a destroyer registered with
 * the base class, and the base runs them once, in registration order, before releasing its
 * observer and native handle. Each destroyer clears its field, announces the change so bindings
 * drop the old object, then disposes that object.
 */
namespace PelroLin.ViewModels
{
    using Cnc.Tool.Applets.Observable;
    using ManagedUI.Interop;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using PelroLin;
    using System.Windows.Input;
    using System.ComponentModel;

    ///<summary>
    /// DesignerDimensionViewModel class
    ///</summary>
    public class DesignerDimensionViewModel : DesignerDimensionModelBase
    {

        private bool m_IsDisposed;
        private System.Windows.Input.ICommand m_SelectValueCommand;
        private System.Windows.Input.ICommand m_GotFocusCommand;
        private System.Windows.Input.ICommand m_LostFocusCommand;
        private EditableDoubleViewModel m_Value;

        /// <summary>
        /// Creates the pick and focus commands (host work) and the value over the host's dimension;
        /// each is released by its destroyer.
        /// </summary>
        public unsafe DesignerDimensionViewModel(IDesignerDimension* model)
            : base(model)
        {
            // One host handle is captured by all three command lambdas, so each command calls
            // host.Invoke with its action name only when it is executed, not here.
            NativeHost.HostModel host = NativeHost.Native.Of(model);
            m_SelectValueCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("SelectValue"));
            // Registering right after each field is set fixes the teardown order: SelectValue,
            // GotFocus, LostFocus, then Value; the base skips a destroyer that is already in its
            // list.
            RegisterPropertyDestroyer(DestroySelectValueCommandProperty);
            m_GotFocusCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("GotFocus"));
            RegisterPropertyDestroyer(DestroyGotFocusCommandProperty);
            m_LostFocusCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("LostFocus"));
            RegisterPropertyDestroyer(DestroyLostFocusCommandProperty);
            m_Value = new EditableDoubleViewModel(host.Child("Value"));
            RegisterPropertyDestroyer(DestroyValueProperty);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose sets the flag; when disposing is false the base does
            // nothing either.
            if (disposing == true)
            {
                if (m_IsDisposed == false)
                {
                    m_IsDisposed = true;
                }
            }
            // The base runs the destroyers, then disposes the observer and then the native handle,
            // each step in a finally so later steps still run if an earlier one throws.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the SelectValueCommand property value.
        /// </summary>
        [DisplayName("SelectValueCommand")]
        public System.Windows.Input.ICommand SelectValueCommand
        {
            get { return m_SelectValueCommand; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void DestroySelectValueCommandProperty()
        {
            // Marks that teardown has begun; the flag is left set afterwards.
            m_InPropertyDestroyer = true;
            System.Windows.Input.ICommand oldValue = m_SelectValueCommand;
            // The field is cleared before the event, so a handler reading SelectValueCommand gets
            // null instead of a command that is about to be disposed.
            m_SelectValueCommand = default(System.Windows.Input.ICommand);
            RaisePropertyChanged("SelectValueCommand");
            // A command is disposed only when its type implements IDisposable; otherwise it is
            // just dropped.
            if (oldValue is IDisposable)
                ((IDisposable)oldValue).Dispose();
            // Keeps this instance reachable until the destroyer has finished.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Gets the GotFocusCommand property value.
        /// </summary>
        [DisplayName("GotFocusCommand")]
        public System.Windows.Input.ICommand GotFocusCommand
        {
            get { return m_GotFocusCommand; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void DestroyGotFocusCommandProperty()
        {
            // Same clear, notify, dispose sequence as DestroySelectValueCommandProperty, for
            // GotFocusCommand.
            m_InPropertyDestroyer = true;
            System.Windows.Input.ICommand oldValue = m_GotFocusCommand;
            m_GotFocusCommand = default(System.Windows.Input.ICommand);
            RaisePropertyChanged("GotFocusCommand");
            if (oldValue is IDisposable)
                ((IDisposable)oldValue).Dispose();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Gets the LostFocusCommand property value.
        /// </summary>
        [DisplayName("LostFocusCommand")]
        public System.Windows.Input.ICommand LostFocusCommand
        {
            get { return m_LostFocusCommand; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void DestroyLostFocusCommandProperty()
        {
            // Same clear, notify, dispose sequence, for LostFocusCommand.
            m_InPropertyDestroyer = true;
            System.Windows.Input.ICommand oldValue = m_LostFocusCommand;
            m_LostFocusCommand = default(System.Windows.Input.ICommand);
            RaisePropertyChanged("LostFocusCommand");
            if (oldValue is IDisposable)
                ((IDisposable)oldValue).Dispose();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Gets the Value property value.
        /// </summary>
        public EditableDoubleViewModel Value
        {
            get { return m_Value; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void DestroyValueProperty()
        {
            m_InPropertyDestroyer = true;
            var pValue = m_Value;
            // Same order as the command destroyers: clear, notify, then dispose the old
            // EditableDoubleViewModel, skipped when the field already held null.
            m_Value = default(EditableDoubleViewModel);
            RaisePropertyChanged("Value");
            if (pValue != null)
                ((IDisposable)pValue).Dispose();
            GC.KeepAlive(this);
        }

    }
}
