/*
 * A concrete thread-form editor that binds Value straight to the host's value named Value. It
 * reads list elements from the host for the standard and recent collections and exposes a command
 * that sets Value from an enum member name. The command is registered as a destroyer, so the base
 * disposal clears it and raises a change for it before the native model is reset.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using PelroLin.ViewModels.MillToolDesigner;


namespace ManagedUI.Interop
{
    /// <summary>
    /// Thread-form editor that parses assigned enum names; Value here is the host's, not the base
    /// field.
    /// </summary>
    public class ThreadFormValueEditor:ThreadFormValueEditorBase
    {
        private bool m_IsDisposed;

        private ICommand m_AssignValueCommand;

        /// <summary>
        /// Creates the assign-value command over the host's editable value.
        /// </summary>
        public unsafe ThreadFormValueEditor(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableThreadForm* model)
            : base(model)
        {
            m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnAssignValueCommand);
            // The base deduplicates registration, and this destroyer runs during the base
            // OnDispose.
            RegisterPropertyDestroyer(DestroyAssignValueCommandProperty);
        }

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
            // The flag is set before the change is raised, so code that reads it during that
            // notification sees teardown in progress. The field is nulled first, so bindings that
            // re-read it get null.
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
        /// The value is the host's, read and written under the name Value; the model observer raises its
        /// changes.
        /// </summary>
        public override unsafe DesignerViewModel.ThreadForm Value
        {
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<DesignerViewModel.ThreadForm>("Value"); }
            set { global::NativeHost.Native.Of(RawNativeModel)["Value"] = value; }
        }

        /// <summary>
        /// Called by the value observers with one element of the host's list, whose value is its Value.
        /// </summary>
        protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<DesignerViewModel.ThreadForm> collection, NativeThreadFormValue* spValue)
        {
            // The first pointer-sized value of spValue is the host object whose Value is read.
            collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<DesignerViewModel.ThreadForm>("Value"));
        }

        protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<DesignerViewModel.ThreadForm> collection, NativeThreadFormValue* spValue)
        {
            // Removes only the first equal entry. If no entry matches, the collection is left as
            // it is.
            collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<DesignerViewModel.ThreadForm>("Value"));
        }

        private void  OnAssignValueCommand(string value)
        {
            // The member serves only to supply the enum type. Enum.Parse is case-sensitive here
            // and accepts a member name or a numeric string: "UnifiedNational" sets that member.
            // An unknown name throws ArgumentException and null throws ArgumentNullException, and
            // in both cases Value stays unchanged.
            Value=(DesignerViewModel.ThreadForm)Enum.Parse(DesignerViewModel.ThreadForm.UnifiedNational.GetType(), value);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Only the flag is set here. The release happens in base.Dispose, which runs
                    // even if this block throws.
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
