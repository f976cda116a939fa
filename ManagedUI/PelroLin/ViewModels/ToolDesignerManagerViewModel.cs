using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Input;
using ManagedUI.Controls.Commands;
using ManagedUI.Interop;
using NativeHost;
using PelroLin.Interop;
using System.Collections.Specialized;

namespace PelroLin.ViewModels
{
    /// <summary>
    /// CNCViewModel of type ToolDesignerManager.
    /// </summary>
    /// <remarks>
    /// Drives the tool design wizard. It exposes the commands that edit the tool assembly tree, the tool
    /// assembly tree item references that enclose the tool data being edited, and the wizard navigation state.
    /// </remarks>
    public partial class ToolDesignerManagerViewModel
    : ToolDesignerManagerBaseViewModel
    {
        #region Tool Type Enumeration

        /// <summary>
        /// An enumeration of the tool types that this tool editor deals with.
        /// </summary>
        /// <remarks>
        /// Possible values are: GeneralTurning, Boring, InternalThreading, ExternalThreading,
        /// InternalGrooving, ExternalGrooving, FaceGrooving, Parting, MultiFunction.
        /// </remarks>
        public enum ToolType
        {
            /// <summary>
            /// General turning tool type.
            /// </summary>
            GeneralTurning,
            /// <summary>
            /// Boring tool type.
            /// </summary>
            Boring,
            /// <summary>
            /// Internal threading tool type.
            /// </summary>
            InternalThreading,
            /// <summary>
            /// External threading tool type.
            /// </summary>
            ExternalThreading,
            /// <summary>
            /// Internal grooving tool type.
            /// </summary>
            InternalGrooving,
            /// <summary>
            /// External grooving tool type.
            /// </summary>
            ExternalGrooving,
            /// <summary>
            /// Face grooving tool type.
            /// </summary>
            FaceGrooving,
            /// <summary>
            /// Parting tool type.
            /// </summary>
            Parting,
            /// <summary>
            /// Multi-function tool type.
            /// </summary>
            MultiFunction,
        }

        #endregion

        /// <summary>
        /// Value representing whether or not this view model has been disposed.
        /// </summary>
        private bool m_IsDisposed = false;

        #region Commands

        /// <summary>
        /// Each command field is cleared by its matching Destroy method, which raises
        /// PropertyChanged before disposing the old command, so bindings let go of it first.
        /// </summary>
        private ICommand m_EnumDefineToolAsCommand;
        private ICommand m_NewToolAssemblyComponentCommand;
        private ICommand m_AddComponentAboveCommand;
        private ICommand m_NewInsertCommand;
        private ICommand m_NewDefinitionCommand;
        private ICommand m_EditCommand;
        private ICommand m_DeleteCommand;
        private ICommand m_ImportFromLibraryCommand;
        private ICommand m_CopyDefinitionCommand;
        private ICommand m_PasteDefinitionCommand;
        private ICommand m_MoveUpCommand;
        private ICommand m_MoveDownCommand;
        private ICommand m_WizardBackCommand;
        private ICommand m_WizardNextCommand;

        #endregion

        private EditableStringViewModel m_ToolName;
        private EditableIntViewModel m_ToolNumber;
        private EditableIntViewModel m_ToolStation;

        /// <summary>
        /// Creates the commands (the tree's edits ask the host), the tool's values and the tree over
        /// the host's tool designer manager; each is released by its destroyer. New tree items open
        /// expanded. The wizard has three tabs: tool type, assembly and tool.
        /// </summary>
        public unsafe ToolDesignerManagerViewModel(IToolDesignerManager* model)
            : base(model)
        {
            HostModel host = Native.Of(model);
            m_EnumDefineToolAsCommand = new DelegateCommand<string>(OnEnumDefineToolAsCommand);
            RegisterPropertyDestroyer(DestroyEnumDefineToolAsCommandProperty);
            m_NewToolAssemblyComponentCommand = new DelegateCommand(() => host.Invoke("NewToolAssemblyComponent"));
            RegisterPropertyDestroyer(DestroyNewToolAssemblyComponentCommandProperty);
            m_AddComponentAboveCommand = new DelegateCommand(() => host.Invoke("AddComponentAbove"));
            RegisterPropertyDestroyer(DestroyAddComponentAboveCommandProperty);
            m_NewInsertCommand = new DelegateCommand(() => host.Invoke("NewInsert"));
            RegisterPropertyDestroyer(DestroyNewInsertCommandProperty);
            m_NewDefinitionCommand = new DelegateCommand(() => host.Invoke("NewDefinition"));
            RegisterPropertyDestroyer(DestroyNewDefinitionCommandProperty);
            m_EditCommand = new DelegateCommand(() => host.Invoke("Edit"));
            RegisterPropertyDestroyer(DestroyEditCommandProperty);
            m_DeleteCommand = new DelegateCommand(() => host.Invoke("Delete"));
            RegisterPropertyDestroyer(DestroyDeleteCommandProperty);
            m_ImportFromLibraryCommand = new DelegateCommand(() => host.Invoke("ImportFromLibrary"));
            RegisterPropertyDestroyer(DestroyImportFromLibraryCommandProperty);
            m_CopyDefinitionCommand = new DelegateCommand(() => host.Invoke("CopyDefinition"));
            RegisterPropertyDestroyer(DestroyCopyDefinitionCommandProperty);
            m_PasteDefinitionCommand = new DelegateCommand(() => host.Invoke("PasteDefinition"));
            RegisterPropertyDestroyer(DestroyPasteDefinitionCommandProperty);
            m_MoveUpCommand = new DelegateCommand(() => host.Invoke("MoveUp"));
            RegisterPropertyDestroyer(DestroyMoveUpCommandProperty);
            m_MoveDownCommand = new DelegateCommand(() => host.Invoke("MoveDown"));
            RegisterPropertyDestroyer(DestroyMoveDownCommandProperty);
            m_WizardBackCommand = new DelegateCommand(OnWizardBackCommand, CanWizardBackCommand);
            RegisterPropertyDestroyer(DestroyWizardBackCommandProperty);
            m_WizardNextCommand = new DelegateCommand(OnWizardNextCommand, () => { UpdateMaxWizardTabIndex(); return CanWizardNextCommand(); });
            RegisterPropertyDestroyer(DestroyWizardNextCommandProperty);
            m_ToolName = new EditableStringViewModel(host.Child("ToolName"));
            RegisterPropertyDestroyer(DestroyToolNameProperty);
            m_ToolNumber = new EditableIntViewModel(host.Child("ToolNumber"));
            RegisterPropertyDestroyer(DestroyToolNumberProperty);
            m_ToolStation = new EditableIntViewModel(host.Child("ToolStation"));
            RegisterPropertyDestroyer(DestroyToolStationProperty);
            AssignTreeItemReferences(ref m_ToolAssemblyTreeItemReferences, Native.Wrap<IToolAssemblyTreeItemReferenceCollection>(host.Child("ToolAssemblyTreeItemReferences")));
            RegisterPropertyDestroyer(DestroyToolAssemblyTreeItemReferencesProperty);
            m_ToolAssemblyTreeItemReferencesCollectionChangedHandler = OnToolAssemblyTreeItemReferencesPropertyChanged;
            ((INotifyCollectionChanged)m_ToolAssemblyTreeItemReferences).CollectionChanged += m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;
            ToolTypes = (ToolType[])Enum.GetValues(typeof(ToolType));
            m_TabValidFunctions = new List<Func<bool>> { () => true, IsAssemblyTabValid, IsToolTabValid };
            UpdateMaxWizardTabIndex();
        }

        /// <summary>
        /// Only unhooks the collection-changed handler; the collection itself is disposed
        /// separately by DestroyToolAssemblyTreeItemReferencesProperty. A null collection is
        /// skipped, so this is safe to call before the collection has been assigned.
        /// </summary>
        private void DisposeToolAssemblyTreeItemReferences()
        {
            if (this.ToolAssemblyTreeItemReferences != null)
            {
                ((INotifyCollectionChanged)this.ToolAssemblyTreeItemReferences).CollectionChanged -= m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;
            }
        }

        #region Command Properties

        /// <summary>
        /// Gets the value of the <see cref="EnumDefineToolAsCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("EnumDefineToolAsCommand")]
        public ICommand EnumDefineToolAsCommand
        {
            get { return m_EnumDefineToolAsCommand; }
        }

        private void DestroyEnumDefineToolAsCommandProperty()
        {
            // The flag is set before the field is cleared and PropertyChanged is raised, so
            // handlers reacting to the notification can tell it comes from teardown. None of these
            // methods resets it to false.
            m_InPropertyDestroyer = true;
            // The old value is held in a local so the field can be nulled and announced before
            // disposal; bindings then never read a command that is already disposed.
            ICommand field = m_EnumDefineToolAsCommand;
            m_EnumDefineToolAsCommand = null;
            this.RaisePropertyChanged("EnumDefineToolAsCommand");

            // Commands are disposed only when they implement IDisposable; other ICommand instances
            // are just dropped.
            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="NewToolAssemblyComponentCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("NewToolAssemblyComponentCommand")]
        public ICommand NewToolAssemblyComponentCommand
        {
            get { return m_NewToolAssemblyComponentCommand; }
        }

        private void DestroyNewToolAssemblyComponentCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_NewToolAssemblyComponentCommand;
            m_NewToolAssemblyComponentCommand = null;
            this.RaisePropertyChanged("NewToolAssemblyComponentCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="AddComponentAboveCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("AddComponentAboveCommand")]
        public ICommand AddComponentAboveCommand
        {
            get { return m_AddComponentAboveCommand; }
        }

        private void DestroyAddComponentAboveCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_AddComponentAboveCommand;
            m_AddComponentAboveCommand = null;
            this.RaisePropertyChanged("AddComponentAboveCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="NewInsertCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("NewInsertCommand")]
        public ICommand NewInsertCommand
        {
            get { return m_NewInsertCommand; }
        }

        private void DestroyNewInsertCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_NewInsertCommand;
            m_NewInsertCommand = null;
            this.RaisePropertyChanged("NewInsertCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="NewDefinitionCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("NewDefinitionCommand")]
        public ICommand NewDefinitionCommand
        {
            get { return m_NewDefinitionCommand; }
        }

        private void DestroyNewDefinitionCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_NewDefinitionCommand;
            m_NewDefinitionCommand = null;
            this.RaisePropertyChanged("NewDefinitionCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="EditCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("EditCommand")]
        public ICommand EditCommand
        {
            get { return m_EditCommand; }
        }

        private void DestroyEditCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_EditCommand;
            m_EditCommand = null;
            this.RaisePropertyChanged("EditCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="DeleteCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("DeleteCommand")]
        public ICommand DeleteCommand
        {
            get { return m_DeleteCommand; }
        }

        private void DestroyDeleteCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_DeleteCommand;
            m_DeleteCommand = null;
            this.RaisePropertyChanged("DeleteCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="ImportFromLibraryCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("ImportFromLibraryCommand")]
        public ICommand ImportFromLibraryCommand
        {
            get { return m_ImportFromLibraryCommand; }
        }

        private void DestroyImportFromLibraryCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_ImportFromLibraryCommand;
            m_ImportFromLibraryCommand = null;
            this.RaisePropertyChanged("ImportFromLibraryCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="CopyDefinitionCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("CopyDefinitionCommand")]
        public ICommand CopyDefinitionCommand
        {
            get { return m_CopyDefinitionCommand; }
        }

        private void DestroyCopyDefinitionCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_CopyDefinitionCommand;
            m_CopyDefinitionCommand = null;
            this.RaisePropertyChanged("CopyDefinitionCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="PasteDefinitionCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("PasteDefinitionCommand")]
        public ICommand PasteDefinitionCommand
        {
            get { return m_PasteDefinitionCommand; }
        }

        private void DestroyPasteDefinitionCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_PasteDefinitionCommand;
            m_PasteDefinitionCommand = null;
            this.RaisePropertyChanged("PasteDefinitionCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="MoveUpCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("MoveUpCommand")]
        public ICommand MoveUpCommand
        {
            get { return m_MoveUpCommand; }
        }

        private void DestroyMoveUpCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_MoveUpCommand;
            m_MoveUpCommand = null;
            this.RaisePropertyChanged("MoveUpCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="MoveDownCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("MoveDownCommand")]
        public ICommand MoveDownCommand
        {
            get { return m_MoveDownCommand; }
        }

        private void DestroyMoveDownCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_MoveDownCommand;
            m_MoveDownCommand = null;
            this.RaisePropertyChanged("MoveDownCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="WizardBackCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("WizardBackCommand")]
        public ICommand WizardBackCommand
        {
            get { return m_WizardBackCommand; }
        }

        private void DestroyWizardBackCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_WizardBackCommand;
            m_WizardBackCommand = null;
            this.RaisePropertyChanged("WizardBackCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the value of the <see cref="WizardNextCommand"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        [DisplayName("WizardNextCommand")]
        public ICommand WizardNextCommand
        {
            get { return m_WizardNextCommand; }
        }

        private void DestroyWizardNextCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand field = m_WizardNextCommand;
            m_WizardNextCommand = null;
            this.RaisePropertyChanged("WizardNextCommand");

            IDisposable disposable = field as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        #endregion
        #region Model Properties

        public EditableStringViewModel ToolName
        {
            get { return m_ToolName; }
        }

        public EditableIntViewModel ToolNumber
        {
            get { return m_ToolNumber; }
        }

        public EditableIntViewModel ToolStation
        {
            get { return m_ToolStation; }
        }

        /// <summary>
        /// The tool type lives in the host under its own name; the model observer raises its change.
        /// </summary>
        public unsafe ToolType DefineToolAs
        {
            get { return Native.Of(RawNativeModel).Get<ToolType>("DefineToolAs"); }
            set { Native.Of(RawNativeModel)["DefineToolAs"] = value; }
        }

        /// <summary>
        /// Same teardown order as the command destroyers: clear the field, notify, then dispose the
        /// old editable view model, skipping it when it is null.
        /// </summary>
        private void DestroyToolNameProperty()
        {
            m_InPropertyDestroyer = true;
            EditableStringViewModel field = m_ToolName;
            m_ToolName = null;
            this.RaisePropertyChanged("ToolName");

            if (field != null)
                field.Dispose();
        }

        private void DestroyToolNumberProperty()
        {
            m_InPropertyDestroyer = true;
            EditableIntViewModel field = m_ToolNumber;
            m_ToolNumber = null;
            this.RaisePropertyChanged("ToolNumber");

            if (field != null)
                field.Dispose();
        }

        private void DestroyToolStationProperty()
        {
            m_InPropertyDestroyer = true;
            EditableIntViewModel field = m_ToolStation;
            m_ToolStation = null;
            this.RaisePropertyChanged("ToolStation");

            if (field != null)
                field.Dispose();
        }

        private ToolAssemblyTreeItemCollection m_ToolAssemblyTreeItemReferences;

        /// <summary>
        /// Gets the value of the <see cref="ToolAssemblyTreeItemReferences"/> model property.
        /// </summary>
        /// <remarks>
        /// This property type was defined automatically based on it's metadata.
        /// </remarks>
        public ToolAssemblyTreeItemCollection ToolAssemblyTreeItemReferences
        {
            get { return m_ToolAssemblyTreeItemReferences; }
        }

        /// <summary>
        /// The collection is disposed only after PropertyChanged has told bindings it is gone. The
        /// collection-changed handler is removed in DisposeToolAssemblyTreeItemReferences, not
        /// here.
        /// </summary>
        private void DestroyToolAssemblyTreeItemReferencesProperty()
        {
            m_InPropertyDestroyer = true;
            ToolAssemblyTreeItemCollection field = m_ToolAssemblyTreeItemReferences;
            m_ToolAssemblyTreeItemReferences = null;
            this.RaisePropertyChanged("ToolAssemblyTreeItemReferences");

            if (field != null)
                field.Dispose();
        }

        #endregion
        #region Other Properties

        DetailsPaneParametersViewModel m_DetailsPaneParameters;

        /// <summary>
        /// Gets the value of the <see cref="DetailsPaneParameters"/> model property.
        /// Object holds information on what DetailsPane activities or views are available to the user.
        /// </summary>
        /// <remarks>
        /// This property was defined manually in code behind.
        /// </remarks>
        public DetailsPaneParametersViewModel DetailsPaneParameters
        {
            get
            { return m_DetailsPaneParameters; }
            // The setter raises PropertyChanged only when the reference changes; assigning the
            // same instance again sends no notification.
            private set
            {
                if (m_DetailsPaneParameters != value)
                {
                    m_DetailsPaneParameters = value;
                    this.RaisePropertyChanged("DetailsPaneParameters");
                }
            }
        }

        IEnumerable<ToolType> m_ToolTypes;

        /// <summary>
        /// Gets the value of the <see cref="ToolTypes"/> model property.
        /// A collection model of the most common types of tools that can be designed.
        /// </summary>
        /// <remarks>
        /// This property was defined manually in code behind.
        /// </remarks>
        public IEnumerable<ToolDesignerManagerViewModel.ToolType> ToolTypes
        {
            get
            { return m_ToolTypes; }
            private set
            {
                if (m_ToolTypes != value)
                {
                    m_ToolTypes = value;
                    this.RaisePropertyChanged("ToolTypes");
                }
            }
        }

        int m_SelectedWizardTabIndex;
        int? m_MaxWizardTabIndex;
        /// <summary>
        /// There is one validity function per wizard tab, so Count - 1 is the index of the last
        /// tab.
        /// </summary>
        private List<Func<bool>> m_TabValidFunctions;

        /// <summary>
        /// Gets the value of the <see cref="MaxWizardTabIndex"/> property.
        /// When set, limits how far the wizard can traverse forward.
        /// </summary>
        /// <remarks>
        /// This property was defined manually in code behind.
        /// </remarks>
        public int? MaxWizardTabIndex
        {
            get { return m_MaxWizardTabIndex; }
            // Unlike the other setters, this one raises PropertyChanged even when the value does
            // not change. Null removes the forward limit.
            private set
            {
                m_MaxWizardTabIndex = value;
                this.RaisePropertyChanged("MaxWizardTabIndex");
            }
        }

        /// <summary>
        /// Gets (or sets) the value of the <see cref="SelectedWizardTabIndex"/> property.
        /// This record the currently active tab in the Wizard.
        /// </summary>
        /// <remarks>
        /// This property was defined manually in code behind.
        /// </remarks>
        public int SelectedWizardTabIndex
        {
            get
            { return m_SelectedWizardTabIndex; }
            set
            {
                // Nothing clamps the value here. Back and Next keep it within range, but a binding
                // can set any int.
                if (m_SelectedWizardTabIndex != value)
                {
                    m_SelectedWizardTabIndex = value;
                    this.RaisePropertyChanged("SelectedWizardTabIndex");
                }
            }
        }

        #endregion
        #region Command Handlers

        /// <summary>
        /// Command handler for the <see cref="EnumDefineToolAsCommand"/> command.
        /// </summary>
        /// <remarks>
        /// This command handler delegate was defined automatically from the command's metadata.
        /// </remarks>
        private void OnEnumDefineToolAsCommand(string value)
        {
            // The string must match a ToolType member name exactly, including case. Otherwise
            // Enum.Parse throws: ArgumentException for an unknown name, ArgumentNullException for
            // null.
            this.DefineToolAs = (ToolType)Enum.Parse(ToolType.GeneralTurning.GetType(), value);
        }

        /// <summary>
        /// Determines whether the command will execute in its current state.
        /// </summary>
        /// <returns>True if this command can be executed; otherwise false.</returns>
        /// <remarks>
        /// This <see cref="ICommand" /> delegate is called to determine if the
        /// <see cref="WizardBackCommand"/> can execute.
        /// </remarks>
        private bool CanWizardBackCommand()
        {
            return SelectedWizardTabIndex > 0;
        }

        /// <summary>
        /// Command handler for the <see cref="WizardBackCommand"/> command.
        /// </summary>
        /// <remarks>
        /// This <see cref="ICommand" /> delegate function is called when the
        /// <see cref="WizardBackCommand"/> is executed.
        /// </remarks>
        private void OnWizardBackCommand()
        {
            // The guard repeats CanWizardBackCommand, so executing without a CanExecute check
            // never moves below tab 0.
            if (SelectedWizardTabIndex > 0)
                SelectedWizardTabIndex--;
        }

        /// <summary>
        /// Determines whether the command will execute in its current state.
        /// </summary>
        /// <returns>True if this command can be executed; otherwise false.</returns>
        /// <remarks>
        /// This <see cref="ICommand" /> delegate is called to determine if the
        /// <see cref="WizardNextCommand"/> can execute.
        /// </remarks>
        private bool CanWizardNextCommand()
        {
            // Next is enabled only while the current tab is below MaxWizardTabIndex, or below the
            // last tab when no limit is set, and is never enabled on the last tab. Example: 4 tab
            // functions and a max of 2 allow Next from tabs 0 and 1 only. A max of 5 still stops
            // at tab 3 because of the second condition.
            return m_MaxWizardTabIndex.GetValueOrDefault(m_TabValidFunctions.Count - 1) > SelectedWizardTabIndex && SelectedWizardTabIndex != m_TabValidFunctions.Count - 1;
        }

        /// <summary>
        /// Command handler for the <see cref="WizardNextCommand"/> command.
        /// </summary>
        /// <remarks>
        /// This <see cref="ICommand" /> delegate function is called when the
        /// <see cref="WizardNextCommand"/> is executed.
        /// </remarks>
        private void OnWizardNextCommand()
        {
            // Going through CanWizardNextCommand keeps a direct execution within the same limits
            // as the enabled state.
            if (this.CanWizardNextCommand())
                SelectedWizardTabIndex++;
        }

        #endregion
        #region Internal Members

        private NotifyCollectionChangedEventHandler m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;

        /// <summary>
        /// Auto expand when adding items.
        /// </summary>
        void OnToolAssemblyTreeItemReferencesPropertyChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Only Add is handled. Items arriving through Replace or Reset are not
                // auto-expanded.
                case NotifyCollectionChangedAction.Add:
                    // NewItems entries are cast to ToolAssemblyTreeItemReferenceViewModel, so any
                    // other item type throws InvalidCastException here.
                    foreach (ToolAssemblyTreeItemReferenceViewModel newitem in e.NewItems)
                        newitem.IsExpanded = true;
                        break;
            }
        }

        /// <summary>
        /// Depth-first walk that sets isInvalid when any item in the subtree has a non-empty
        /// BoundaryValidationError. The caller must pass false to get a meaningful result, since
        /// true is never cleared.
        /// </summary>
        void TreeItemsHaveBoundaryError(ToolAssemblyTreeItemReferenceViewModel treeItem, ref bool isInvalid)
        {
            unsafe
            {
                // Once an error is found the remaining items are skipped, so the walk stops
                // descending at the first failure.
                if (!isInvalid)
                {
                    string sMsg = treeItem.BoundaryValidationError;
                    if (!String.IsNullOrEmpty(sMsg)) isInvalid = true;
                    foreach (var child in treeItem.Children)
                        TreeItemsHaveBoundaryError(child, ref isInvalid);
                }
            }
        }

        /// <summary>
        /// The assembly tab is valid while no tree item, at any depth, has a boundary validation error.
        /// </summary>
        bool IsAssemblyTabValid()
        {
            bool isInvalid = false;
            foreach (ToolAssemblyTreeItemReferenceViewModel treeItem in ToolAssemblyTreeItemReferences)
                TreeItemsHaveBoundaryError(treeItem, ref isInvalid);
            return !isInvalid;
        }

        bool IsToolTabValid()
        {
            return !(ToolName.IsInvalid || ToolNumber.IsInvalid || ToolStation.IsInvalid);
        }

        /// <summary>
        /// The first invalid tab is as far as Next may go; with every tab valid there is no limit.
        /// </summary>
        void UpdateMaxWizardTabIndex()
        {
            int firstInvalid = m_TabValidFunctions.FindIndex(isValid => !isValid());
            int? maxWizardTabIndex = firstInvalid < 0 ? (int?)null : firstInvalid;
            if (maxWizardTabIndex != m_MaxWizardTabIndex)
                MaxWizardTabIndex = maxWizardTabIndex;
        }

        #endregion
        #region Destructors

        /// <summary>
        /// Disposes <see cref="ToolDesignerManagerViewModel"/> and any child view models created in. If any lifetime
        /// events were activated via this class, those lifetime event handlers must be disposed as well.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The managed handler is unhooked only on explicit disposal. The base Dispose runs in
            // finally on both paths, so native handles are released even if unhooking throws.
            if (disposing)
            {
                try { DisposeToolAssemblyTreeItemReferences(); }
                finally { base.Dispose(disposing); }
            }
            else
            {
                try { }
                finally { base.Dispose(disposing); }
            }
        }

        #endregion
    }
}
