namespace ManagedUI.Interop
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    using UnitSystem = PelroLin.ViewModels.MillHolderDesigner.DesignerViewModel.UnitSystem;

    /// <summary>
    ///     Editable unit system value with standard and recent values.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class EditableUnitSystemValue : EditableUnitSystemViewModel3, IDisposable {
        #region NATIVE / FIELDS

        /// <summary>
        ///     Flags whether the instance has been disposed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Disposal not required - Disposable object is not IDisposable type")]
        private bool m_IsDisposed;

        /// <summary>Defines the Enter key command</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Field is a managed object")]
        private ICommand m_EnterKeyCommand;

        /// <summary>Defines the delete command</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Field is a managed object")]
        private ICommand m_DeleteCommand;

        /// <summary>
        ///     Defines the selected unit system
        /// </summary>
        private UnitSystem m_SelectedUnit;

        /// <summary>
        ///     Defines the standard values
        /// </summary>
        private ObservableCollection<UnitSystem> m_StandardValues;

        /// <summary>
        ///     Defines the recent values
        /// </summary>
        private ObservableCollection<UnitSystem> m_RecentValues;

        /// <summary>
        ///     Observer of the standard values.
        /// </summary>
        private readonly NativeValueObserverHandle m_spStandardValuesObserver;

        /// <summary>
        ///     Observer of the recent values.
        /// </summary>
        private readonly NativeValueObserverHandle m_spRecentValuesObserver;

        #endregion // NATIVE / FIELDS

        #region NATIVE / CONSTRUCTION / DESTRUCTION

        /// <summary>
        ///     Creates the editor's commands and fills its standard and recent values from the
        ///     host's lists of those names; the value observers keep them in step with the host.
        /// </summary>
        protected unsafe EditableUnitSystemValue(Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner.IEditableUnitSystem* model)
            : base(model) {
            NativeHost.HostModel host = NativeHost.Native.Of(model);
            this.m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
            this.RegisterPropertyDestroyer(this.DestroyEnterKeyCommandProperty);
            this.m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
            this.m_StandardValues = new ObservableCollection<UnitSystem>();
            this.m_RecentValues = new ObservableCollection<UnitSystem>();
            this.m_spStandardValuesObserver = new NativeValueObserverHandle(Module1.ObserveValues<NativeValueCollection2, NativeLayouts.NativeValue>(model, "StandardValues", spValue => this.AddCollectionValue(this.m_StandardValues, spValue), spValue => this.RemoveCollectionValue(this.m_StandardValues, spValue)));
            this.m_spRecentValuesObserver = new NativeValueObserverHandle(Module1.ObserveValues<NativeValueCollection2, NativeLayouts.NativeValue>(model, "RecentValues", spValue => this.AddCollectionValue(this.m_RecentValues, spValue), spValue => this.RemoveCollectionValue(this.m_RecentValues, spValue)));
            this.InitializeClass();
        }

        /// <summary>
        ///     Release per-instance dynamic resources.
        /// </summary>
        private unsafe void OnDispose() {
            if(this.m_IsDisposed) {
                return;
            }
            // Each collection is released while its observer handle is still valid, and only then
            // is the handle reset. Reversing this order would read through a reset pointer.
            NativeMethods.ReleaseValueCollection(this.m_spStandardValuesObserver.op_MemberSelection());
            this.m_spStandardValuesObserver.reset();
            // The recent values are released in the same release-then-reset order as the standard
            // values.
            NativeMethods.ReleaseValueCollection(this.m_spRecentValuesObserver.op_MemberSelection());
            this.m_spRecentValuesObserver.reset();
            // The flag is set after the native release, so an exception above leaves the instance
            // not marked as disposed.
            if(this.m_IsDisposed == false) {
                this.m_IsDisposed = true;
            }
        }

        /// <summary>Performs class initialization tasks.</summary>
        private void InitializeClass() {
            return;
        }

        #endregion // NATIVE / CONSTRUCTION / DESTRUCTION

        #region NATIVE / COMMANDS

        /// <summary> Gets <see cref="ICommand"/> </summary>
        /// 
        /// <value>
        ///     The <see cref="ICommand"/> EnterKeyCommand (PropertyDefinition: EnterKeyCommand)
        /// </value>
        [DisplayName("EnterKeyCommand")]
        [Category("EditableValue")]
        public ICommand EnterKeyCommand {
            // Read-only to bindings. DestroyEnterKeyCommandProperty is the only place the field is
            // cleared.
            get {
                return this.m_EnterKeyCommand;
            }
        }

        /// <summary>  Destroys the generated property 'EnterKeyCommand'.</summary>
        private void DestroyEnterKeyCommandProperty() {
            // The flag is set first, then the field is cleared and the change announced, and only
            // then is the old command disposed, so bindings never see a disposed command.
            this.m_InPropertyDestroyer = true;
            ICommand vm = this.m_EnterKeyCommand;
            this.m_EnterKeyCommand = (ICommand)null;
            this.RaisePropertyChanged("EnterKeyCommand");
            {
                // Commands that do not implement IDisposable are just dropped.
                IDisposable disposable = vm as IDisposable;
                if(disposable != null) {
                    disposable.Dispose();
                }
            }
            System.GC.KeepAlive(this);
            return;
        }

        /// <summary> Gets <see cref="ICommand"/> </summary>
        /// 
        /// <value>
        ///     The <see cref="ICommand"/> DeleteCommand (PropertyDefinition: DeleteCommand)
        /// </value>
        [DisplayName("DeleteCommand")]
        [Category("EditableValue")]
        public ICommand DeleteCommand {
            get {
                return this.m_DeleteCommand;
            }
        }

        #endregion // NATIVE / COMMANDS

        #region NATIVE / OBSERVABLE PROPERTIES

        /// <summary>  Gets or sets the UnitSystem value of the converter </summary>
        /// 
        /// <value>
        ///     The <see cref="UnitSystem"/>
        /// </value>
        [Category("EditableValue")]
        public virtual UnitSystem Value {
            // The backing field is returned as it is. Derived classes may replace this property
            // entirely.
            get {
                return this.m_SelectedUnit;
            }
            // No change notification is raised here, so bindings are not told about assignments
            // made through this setter.
            set {
                this.m_SelectedUnit = value;
            }
        }

        /// <summary>  Gets or sets a value indicating IsEnabled </summary>
        /// 
        /// <value>
        ///     <b>True</b> if a the parameter is enabled; otherwise <b>false</b>.
        /// </value>
        [Category("EditableValue")]
        public bool IsEnabled {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        /// <summary>  Gets or sets a value indicating if the parameter is read only </summary>
        /// 
        /// <value>
        ///     <b>True</b> if a the parameter is read only; otherwise <b>false</b>.
        /// </value>
        [Category("EditableValue")]
        public bool IsReadOnly {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        /// <summary> Gets or sets a value indicating IsHardLocked </summary>
        /// 
        /// <value>
        ///     <b>True</b> if IsHardLocked; otherwise <b>false</b>.
        /// </value>
        [Category("EditableValue")]
        public bool IsHardLocked {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        /// <summary> Gets or sets a value indicating IsSoftLocked </summary>
        /// 
        /// <value>
        ///     <b>True</b> if IsSoftLocked; otherwise <b>false</b>.
        /// </value>
        [Category("EditableValue")]
        public bool IsSoftLocked {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        /// <summary> Gets or sets a value indicating HasSyntaxError </summary>
        /// 
        /// <value>
        ///     <b>True</b> if HasSyntaxError <b>false</b> .
        /// </value>
        [Category("EditableValue")]
        public bool HasSyntaxError {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        /// <summary> Gets or sets a value indicating HasValue </summary>
        /// 
        /// <value>
        ///     <b>True</b> if HasValue; otherwise <b>false</b>.
        /// </value>
        [Category("EditableValue")]
        public bool HasValue {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        /// <summary>  Gets or sets the possible standard values </summary>
        /// 
        /// <value>
        ///     The standard values.
        /// </value>
        [Category("EditableValue")]
        public ObservableCollection<UnitSystem> StandardValues {
            get {
                return this.m_StandardValues;
            }
            // The collection reference is replaced without notification, and the old collection is
            // not cleared.
            set {
                this.m_StandardValues = value;
            }
        }

        /// <summary>  Property 'UseRecentValues'. </summary>
        /// 
        /// <value>
        ///     <b>True</b> if [use recent values]; otherwise <b>false</b>.
        /// </value>
        [Category("EditableValue")]
        public bool UseRecentValues {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        /// <summary>  Property 'CanRemoveRecentValues'. </summary>
        /// 
        /// <value>
        ///     <b>True</b> if [can remove recent values]; otherwise <b>false</b>.
        /// </value>
        [Category("EditableValue")]
        public bool CanRemoveRecentValues {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        /// <summary>  Gets or sets the old values </summary>
        /// 
        /// <value>
        ///     The recent values.
        /// </value>
        [Category("EditableValue")]
        public ObservableCollection<UnitSystem> RecentValues {
            get {
                return this.m_RecentValues;
            }
            // Replacing the collection raises no notification, so bindings keep the old instance
            // until they re-read it.
            set {
                this.m_RecentValues = value;
            }
        }

        #endregion // NATIVE / OBSERVABLE PROPERTIES

        /// <summary> Gets the text shown in the debugger. </summary>
        /// 
        /// <value>
        ///     The current value in braces.
        /// </value>
        protected virtual string DebuggerDisplay {
            get {
                // The display is the value wrapped in braces. For example, a value whose text is
                // Metric shows as {Metric}.
                String closingBrace = "}";
                // Value is read through the virtual property, so an override in a derived class
                // controls what the debugger shows.
                String valueText = this.Value.ToString();
                String opened = "{" + valueText;
                String display = opened + closingBrace;
                System.GC.KeepAlive(this);
                return display;
            }
        }
        #region NATIVE / OBSERVABLE SERVICES

        /// <summary>  Adds a new value to the collection if it does not already exist.</summary>
        /// 
        /// <param name="collection">   The collection. </param>
        /// <param name="spValue">      The native value. </param>
        protected abstract unsafe void AddCollectionValue(ObservableCollection<UnitSystem> collection, NativeLayouts.NativeValue* spValue);

        /// <summary>  Removes the specified collection value.</summary>
        /// 
        /// <param name="collection">   The collection. </param>
        /// <param name="spValue">      The native value. </param>
        protected abstract unsafe void RemoveCollectionValue(ObservableCollection<UnitSystem> collection, NativeLayouts.NativeValue* spValue);
        #endregion // NATIVE / OBSERVABLE SERVICES

        #region NATIVE / CLEANUP

        /// <summary>
        ///     Releases both managed and unmanaged resources of this object.
        /// </summary>
        ///
        /// <param name="isManual">    False if called from finalizer.    </param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isManual) {
            {
                // The return inside the try still runs every finally block, so all the later steps
                // run on the manual path.
                if(isManual != false) {
                    try {
                        // The native collections are released while their observers are alive.
                        // Only then does the base release its own handles.
                        this.OnDispose();
                        return;
                    } finally {
                        try {
                            // The base dispose runs before the observers are disposed. The nested
                            // finally blocks make sure both observers are disposed even if the
                            // base throws.
                            base.Dispose(true);
                        } finally {
                            try {
                                this.m_spRecentValuesObserver.Dispose();
                            } finally {
                                this.m_spStandardValuesObserver.Dispose();
                            }
                        }
                    }
                }
                else {
                    // On the finalizer path only the base runs, and the observers are left to
                    // their own finalizers.
                    try {} finally {
                        base.Dispose(false);
                    }
                }
            }
        }

        #endregion // NATIVE / CLEANUP
    }
}
