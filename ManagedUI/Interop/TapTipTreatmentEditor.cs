using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using PelroLin.ViewModels.MillToolDesigner;


namespace ManagedUI.Interop
{
    /// <summary>
    /// Editor for the tap-tip treatment enum; adds an assign command and a Value over the host on
    /// top of TapTipTreatmentProperty.
    /// </summary>
    public class TapTipTreatmentEditor:TapTipTreatmentProperty
    {
        private bool m_IsDisposed;

        private ICommand m_AssignValueCommand;

        /// <summary>
        /// Creates the assign-value command over the host's editable value.
        /// </summary>
        public unsafe TapTipTreatmentEditor(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableTapTipTreatment* model)
            : base(model)
        {
            m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnAssignValueCommand);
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
            // The flag is set before clearing so handlers reacting to the change notification can
            // tell the property is being torn down.
            m_InPropertyDestroyer=true;
            ICommand editableCommand=m_AssignValueCommand;
            // The field is cleared and the change raised before disposal, so bound views drop the
            // command before it becomes unusable.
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
        public override unsafe DesignerViewModel.TapTipTreatment Value
        {
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<DesignerViewModel.TapTipTreatment>("Value"); }
            set { global::NativeHost.Native.Of(RawNativeModel)["Value"] = value; }
        }

        /// <summary>
        /// Called by the value observers with one element of the host's list, whose value is its Value.
        /// </summary>
        protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<DesignerViewModel.TapTipTreatment> collection, NativeLayouts.TapTipTreatmentNativeValue* spValue)
        {
            collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<DesignerViewModel.TapTipTreatment>("Value"));
        }

        protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<DesignerViewModel.TapTipTreatment> collection, NativeLayouts.TapTipTreatmentNativeValue* spValue)
        {
            collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<DesignerViewModel.TapTipTreatment>("Value"));
        }

        private void  OnAssignValueCommand(string value)
        {
            // Enum.Parse is case-sensitive here and throws on null, empty or unknown names; a
            // numeric string that is not a defined member still parses.
            Value=(DesignerViewModel.TapTipTreatment)Enum.Parse(DesignerViewModel.TapTipTreatment.Plug.GetType(), value);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the managed path tracks the flag; base.Dispose always runs, even if the local
            // step throws.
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
