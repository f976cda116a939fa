namespace PelroLin.ViewModels.LatheCenterDesigner {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    using ManagedUI.Interop;

    /// <summary>
    /// Defines the <see cref="DesignerViewModel"/> class which is the view model for the lath center hole tool wizard
    /// </summary>
    public partial class DesignerViewModel : ViewModelBase {

        /// <summary>
        ///     Flags whether the instance has been disposed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Disposal not required - Disposable object is not IDisposable type")]
        private bool m_IsDisposed;

        /// <summary>
        /// Defines the command that moves the wizard back one tab
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Field is a managed object")]
        private ICommand m_WizardBackCommand;

        /// <summary>
        /// Defines the command that moves the wizard forward one tab
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Field is a managed object")]
        private ICommand m_WizardNextCommand;

        /// <summary>
        /// Defines the component tab
        /// </summary>
        private ComponentTabViewModel m_ComponentTab;

        /// <summary>
        /// Defines the geometry tab
        /// </summary>
        private GeometryTabViewModel m_GeometryTab;

        /// <summary>
        /// Defines the maximum wizard tab index
        /// </summary>
        private int? m_MaxWizardTabIndex;

        /// <summary>
        /// Defines the list of tab validator functions
        /// </summary>
        private List<Func<bool>> m_TabValidFunctions = new List<Func<bool>>();

        /// <summary>
        /// Creates the wizard commands and both tabs over the host's designer, each released by its
        /// destroyer, and fills the tab validators; a change on either tab updates how far the
        /// wizard may go.
        /// </summary>
        public unsafe DesignerViewModel(Cnc.Tool.Applets.LatheCenterDesigner.Observable.IDesigner* model)
            : base(model) {
            NativeHost.HostModel host = NativeHost.Native.Of(model);
            this.m_WizardBackCommand = new ManagedUI.Controls.Commands.DelegateCommand(this.OnWizardBackCommand, this.CanWizardBackCommand);
            this.RegisterPropertyDestroyer(this.DestroyWizardBackCommandProperty);
            this.m_WizardNextCommand = new ManagedUI.Controls.Commands.DelegateCommand(this.OnWizardNextCommand, this.CanWizardNextCommand);
            this.RegisterPropertyDestroyer(this.DestroyWizardNextCommandProperty);
            this.m_ComponentTab = new ComponentTabViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.LatheCenterDesigner.Observable.IComponentTab>(host.Child("ComponentTab")));
            this.RegisterPropertyDestroyer(this.DestroyComponentTabProperty);
            this.m_GeometryTab = new GeometryTabViewModel(NativeHost.Native.Wrap<Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab>(host.Child("GeometryTab")));
            this.RegisterPropertyDestroyer(this.DestroyGeometryTabProperty);
            this.m_TabValidFunctions.Add(this.IsComponentTabValid);
            this.m_TabValidFunctions.Add(this.IsGeometryTabValid);
            this.m_ComponentTab.PropertyChanged += this.UpdateMaxWizardTabIndex;
            this.m_GeometryTab.PropertyChanged += this.UpdateMaxWizardTabIndex;
            this.UpdateMaxWizardTabIndex(this, null);
            this.InitializeClass();
        }

        /// <summary>
        /// The wizard may go as far as the first tab that is not valid; with every tab valid there
        /// is no limit (null).
        /// </summary>
        private void UpdateMaxWizardTabIndex(object sender, PropertyChangedEventArgs e) {
            int firstInvalidTab = this.m_TabValidFunctions.FindIndex(isTabValid => !isTabValid());
            int? maxWizardTabIndex = firstInvalidTab < 0 ? (int?)null : firstInvalidTab;
            if (maxWizardTabIndex != this.m_MaxWizardTabIndex) {
                this.MaxWizardTabIndex = maxWizardTabIndex;
            }
        }

        /// <summary>
        /// The selected tab is the host's; the model observer raises its changes.
        /// </summary>
        public unsafe Tab SelectedTab {
            get {
                return NativeHost.Native.Of(this.RawNativeModel).Get<Tab>("SelectedTab");
            }
            set {
                NativeHost.Native.Of(this.RawNativeModel)["SelectedTab"] = value;
            }
        }

        public ComponentTabViewModel ComponentTab {
            get {
                return this.m_ComponentTab;
            }
        }

        public GeometryTabViewModel GeometryTab {
            get {
                return this.m_GeometryTab;
            }
        }

        /// <summary>
        ///     Release per-instance dynamic resources.
        /// </summary>
        private void OnDispose() {
            // Only the flag is set here; the tab view models are released by their own destroyer
            // methods, not by this method.
            if (!this.m_IsDisposed) {
                m_IsDisposed = true;
            }
        }

        /// <summary>Performs class initialization tasks.</summary>
        private void InitializeClass() {
        }

        /// <summary>
        /// Gets the <see cref="ICommand"/> WizardBackCommand (PropertyDefinition: WizardBackCommand)
        /// </summary>
        [DisplayName("WizardBackCommand")]
        public ICommand WizardBackCommand {
            // The command is read-only to bindings; it is cleared only by
            // DestroyWizardBackCommandProperty.
            get {
                return this.m_WizardBackCommand;
            }
        }

        /// <summary>
        ///     Destroys the generated property 'WizardBackCommand'.
        /// </summary>
        private void DestroyWizardBackCommandProperty() {
            // The flag is set before the field is cleared, so code that reacts to the change
            // notification can tell a teardown from a normal assignment. It is never reset here.
            this.m_InPropertyDestroyer = true;
            ICommand vm = this.m_WizardBackCommand;
            // The field is cleared before the notification, so bindings that re-read
            // WizardBackCommand get null rather than a command that is about to be disposed.
            this.m_WizardBackCommand = (ICommand)null;
            this.RaisePropertyChanged("WizardBackCommand");
            {
                // A command is disposed only if it implements IDisposable. Other commands are just
                // dropped.
                System.IDisposable disposable = vm as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            // Keeps this instance reachable until the teardown steps above have finished.
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Gets the <see cref="ICommand"/> WizardNextCommand (PropertyDefinition: WizardNextCommand)
        /// </summary>
        [DisplayName("WizardNextCommand")]
        public ICommand WizardNextCommand {
            get {
                return this.m_WizardNextCommand;
            }
        }

        /// <summary>
        ///     Destroys the generated property 'WizardNextCommand'.
        /// </summary>
        private void DestroyWizardNextCommandProperty() {
            // The same teardown order as the back command: set the flag, clear the field, notify,
            // then dispose the old command.
            this.m_InPropertyDestroyer = true;
            ICommand vm = this.m_WizardNextCommand;
            this.m_WizardNextCommand = (ICommand)null;
            this.RaisePropertyChanged("WizardNextCommand");
            {
                IDisposable disposable = vm as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        ///     Destroys the generated property 'ComponentTab'.
        /// </summary>
        private void DestroyComponentTabProperty() {
            // The tab is detached and announced before it is disposed, so the view unbinds from it
            // first.
            this.m_InPropertyDestroyer = true;
            ComponentTabViewModel chg = this.m_ComponentTab;
            this.m_ComponentTab = (ComponentTabViewModel)null;
            this.RaisePropertyChanged("ComponentTab");
            // A tab that was never created is skipped. A non-null tab is cast straight to
            // IDisposable, so a tab type that does not implement it throws here.
            if (chg != null) {
                ((IDisposable)chg).Dispose();
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        ///     Destroys the generated property 'GeometryTab'.
        /// </summary>
        private void DestroyGeometryTabProperty() {
            // The same order as DestroyComponentTabProperty: clear, notify, then dispose.
            this.m_InPropertyDestroyer = true;
            GeometryTabViewModel chg = this.m_GeometryTab;
            this.m_GeometryTab = (GeometryTabViewModel)null;
            this.RaisePropertyChanged("GeometryTab");
            if (chg != null) {
                ((IDisposable)chg).Dispose();
            }
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Nullable{int}"/> MaxWizardTabIndex (PropertyDefinition: MaxWizardTabIndex)
        /// </summary>
        public int? MaxWizardTabIndex {
            // Null means no upper limit has been set. CanWizardNextCommand then treats the last
            // validator slot as the limit.
            get {
                return this.m_MaxWizardTabIndex;
            }
            // Only this class can set the limit, and every assignment raises a notification, even
            // when the value has not changed.
            private set {
                this.m_MaxWizardTabIndex = value;
                this.RaisePropertyChanged("MaxWizardTabIndex");
            }
        }

        /// <summary>
        ///     Determines whether the wizard can move back one tab.
        /// </summary>
        /// <returns> <b>True</b> if the geometry tab is selected; otherwise <b>false</b>. </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CanWizardBackCommand() {
            // Back is offered only from the geometry tab, because the component tab is the first
            // tab.
            return this.SelectedTab == Tab.Geometry;
        }

        private void OnWizardBackCommand() {
            // The tab is checked again here, so running the command from the component tab does
            // nothing.
            if (this.SelectedTab == Tab.Geometry) {
                    this.SelectedTab = Tab.Component;
            }
        }

        /// <summary>
        ///     Determines whether the wizard can move forward one tab.
        /// </summary>
        /// <returns> <b>True</b> if a later tab is reachable; otherwise <b>false</b>. </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CanWizardNextCommand() {
            // The last tab index comes from the number of registered validators. For example, 2
            // validators give lastTab = 1. With no validators it is -1.
            int lastTab = this.m_TabValidFunctions.Count - 1;
            System.GC.KeepAlive(this);
            // Both conditions must hold: the limit must be past the current tab, and the current
            // tab must not be the last one. For example, with 2 validators and no limit, Component
            // (0) gives 1 > 0 and 0 != 1, so true; Geometry (1) gives false.
            return this.m_MaxWizardTabIndex.GetValueOrDefault(lastTab) > (int)this.SelectedTab && (int)this.SelectedTab != lastTab;
        }

        /// <summary>
        /// The Can check is repeated here, so a stale command state cannot move the wizard past the
        /// allowed limit.
        /// </summary>
        private void OnWizardNextCommand() {
            if(this.CanWizardNextCommand()) {
                    // Next always lands on Geometry, the only tab that follows Component.
                    this.SelectedTab = Tab.Geometry;
            }
        }

        /// <summary>
        ///     Determines whether the component tab holds valid input.
        /// </summary>
        /// <returns> <b>True</b> if the component tab is valid; otherwise <b>false</b>. </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsComponentTabValid() {
            // A disposed view model always reports invalid, so the wizard cannot move on after
            // teardown.
            if (this.m_IsDisposed) {
                return false;
            }
            // ComponentTab must be non-null at this point. Once DestroyComponentTabProperty has
            // run without m_IsDisposed being set, this line throws.
            bool isValid = !this.ComponentTab.IsInvalid;
            System.GC.KeepAlive(this);
            return isValid;
        }

        /// <summary>
        ///     Determines whether the geometry tab holds valid input.
        /// </summary>
        /// <returns> <b>True</b> if the geometry tab is valid; otherwise <b>false</b>. </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsGeometryTabValid() {
            // As with the component tab, a disposed instance always reports invalid.
            if (this.m_IsDisposed) {
                return false;
            }
            // GeometryTab must still be attached at this point, or this line throws.
            bool isValid = !this.GeometryTab.IsInvalid;
            System.GC.KeepAlive(this);
            return isValid;
        }

        /// <summary>
        ///     Releases both managed and unmanaged resources of this object.
        /// </summary>
        /// <remarks>
        ///     <prm name="isManual">False if called from finalizer.</prm>
        /// </remarks>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isManual) {
            // Only a manual dispose marks this instance as disposed. A finalizer call goes
            // straight to the base.
            if(isManual != false) {
                    try
            {
                this.OnDispose();
            }
            finally
            {
                // The base cleanup runs in finally, so it still runs if anything above throws.
                base.Dispose(true);
            }
            }
            else
            {
                    // The empty try with a finally keeps the finalizer path in the same shape as
                    // the manual path. The base is always called with false.
                    try
            {
            }
            finally
            {
                base.Dispose(false);
            }
            }
        }

        /// <summary>
        /// Defines the Tab
        /// </summary>
        public enum Tab {

            /// <summary>
            /// Defines the Component
            /// </summary>
            Component,

            /// <summary>
            /// Defines the Geometry
            /// </summary>
            Geometry
        }
    }
}
