namespace ManagedUI.Interop
{
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    using UnitSystem = PelroLin.ViewModels.MillHolderDesigner.DesignerViewModel.UnitSystem;


    /// <summary>
    ///     Editable unit system value that can be assigned from text.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Destructor not required - Disposes of each managed field according to the CA1001 rule")]
    public partial class AssignableUnitSystemValue : EditableUnitSystemValue {

        #region NATIVE / FIELDS

        /// <summary>
        ///     Flags whether the instance has been disposed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Disposal not required - Disposable object is not IDisposable type")]
        private bool m_IsDisposed;

        /// <summary>Defines the assign value command for property grid combo boxes</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Field is a managed object")]
        private ICommand m_AssignValueCommand;

        #endregion // NATIVE / FIELDS

        #region NATIVE / CONSTRUCTION / DESTRUCTION

        /// <summary>
        ///     Creates the assign-value command over the host's editable unit system.
        /// </summary>
        public unsafe AssignableUnitSystemValue(Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner.IEditableUnitSystem* model)
            : base(model) {
            this.m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(this.OnAssignValueCommand);
            this.RegisterPropertyDestroyer(this.DestroyAssignValueCommandProperty);
            this.InitializeClass();
        }

        /// <summary>
        ///     Release per-instance dynamic resources.
        /// </summary>
        private void OnDispose() {
            // Only the flag is set here. The native resources are released by the base class.
            if(this.m_IsDisposed == false)
            {
                this.m_IsDisposed = true;
            }
            return;
        }

        /// <summary>Performs class initialization tasks.</summary>
        private void InitializeClass() {
            return;
        }

        #endregion // NATIVE / CONSTRUCTION / DESTRUCTION

        #region NATIVE / COMMANDS

        /// <summary> Gets the <see cref="ICommand"/> AssignValueCommand (PropertyDefinition: AssignValueCommand) </summary>
        /// 
        /// <value>
        ///     The <see cref="ICommand"/> AssignValueCommand (PropertyDefinition: AssignValueCommand)
        /// </value>
        [Browsable(false)]
        [DisplayName("AssignValueCommand")]
        public ICommand AssignValueCommand {
            // Read-only to bindings. DestroyAssignValueCommandProperty clears it.
            get {
                return this.m_AssignValueCommand;
            }
        }

        /// <summary>  Destroys the generated property 'AssignValueCommand'. </summary>
        private void DestroyAssignValueCommandProperty() {
            // The order is: set the flag, clear the field, notify, then dispose, so bindings stop
            // using the command before it is disposed.
            this.m_InPropertyDestroyer = true;
            ICommand vm = this.m_AssignValueCommand;
            this.m_AssignValueCommand = (ICommand)null;
            this.RaisePropertyChanged("AssignValueCommand");
            {
                IDisposable disposable = vm as IDisposable;
                if(disposable != null) {
                    disposable.Dispose();
                }
            }
            System.GC.KeepAlive(this);
            return;
        }
        #endregion // NATIVE / COMMANDS

        #region NATIVE / OBSERVABLE PROPERTIES

        /// <summary> Gets or sets the UnitSystem value of the converter
        /// (PropertyDefinition: Value) </summary>
        /// 
        /// <value> The selected unit system. </value>
        public override unsafe UnitSystem Value {
            // The host's value under the name Value; the model observer raises its changes.
            get { return NativeHost.Native.Of(this.RawNativeModel).Get<UnitSystem>("Value"); }
            set { NativeHost.Native.Of(this.RawNativeModel)["Value"] = value; }
        }

        /// <summary>
        ///     Called by the value observers with one element of the host's list, whose value is its
        ///     Value.
        /// </summary>
        protected override unsafe void AddCollectionValue(System.Collections.ObjectModel.ObservableCollection<UnitSystem> collection, NativeLayouts.NativeValue* spValue) {
            collection.Add(NativeHost.Native.Of(*(void**)spValue).Get<UnitSystem>("Value"));
        }

        protected override unsafe void RemoveCollectionValue(System.Collections.ObjectModel.ObservableCollection<UnitSystem> collection, NativeLayouts.NativeValue* spValue) {
            collection.Remove(NativeHost.Native.Of(*(void**)spValue).Get<UnitSystem>("Value"));
        }

        #endregion // NATIVE / OBSERVABLE PROPERTIES

        /// <summary> Executes the AssignValueCommand command (ICommand).</summary>
        /// 
        /// <param name="value">    The value. </param>
        private void OnAssignValueCommand(string value) {
            // The enum type comes from the current Value. Text that is not a member name or number
            // makes Enum.Parse throw, and a null value throws ArgumentNullException.
            Value = (UnitSystem)Enum.Parse(Value.GetType(), value);
            System.GC.KeepAlive(this);
            return;
        }

        #region NATIVE / CLEANUP

        /// <summary>
        ///     Releases both managed and unmanaged resources of this object.
        /// </summary>
        ///
        /// <param name="isManual">    False if called from finalizer.    </param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isManual) {
            // The return runs the finally block, so the base always disposes after the flag is
            // set.
            if(isManual != false) {
                try {
                    if(this.m_IsDisposed == false)
                    {
                        this.m_IsDisposed = true;
                    }
                    return;
                } finally {
                    base.Dispose(true);
                }
            }
            else {
                // The finalizer path only forwards to the base with false.
                try {} finally {
                    base.Dispose(false);
                }
            }
        }
        #endregion // NATIVE / CLEANUP
    }
}
