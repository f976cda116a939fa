/*
 * Presents the host's holder designer manager to the UI as seven commands, an editable assembly
 * name and a tree of tool assembly item references. The constructor builds the commands, the name
 * and the tree from one HostModel found for the native pointer, and registers one destroyer per
 * property with the base class. Every destroyer keeps one order: set the shared flag, clear the
 * field, announce the change so bindings drop the old object, then dispose it. A
 * collection-changed handler expands items added to the tree, and Dispose detaches that handler
 * before handing the rest of the teardown to the base class.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using ManagedUI.Controls.Commands;
using ManagedUI.Interop;
using NativeHost;
using PelroLin.Interop;

namespace PelroLin.ViewModels
{
    //--------------------------------------------------------------------------
    public class HolderDesignerManagerViewModel: NativeBoundViewModel
    {
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Created object is disposed by view model.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Null check is in SetAssemblyName.")]
        private bool m_IsDisposed = false;

        /// <summary>
        /// Each command field holds its DelegateCommand from construction until its destroyer runs;
        /// afterwards the matching getter returns null.
        /// </summary>
        private ICommand m_NewToolAssemblyComponentCommand;
        private ICommand m_AddComponentAboveCommand;
        private ICommand m_EditCommand;
        private ICommand m_DeleteCommand;
        private ICommand m_ImportFromLibraryCommand;
        private ICommand m_MoveUpCommand;
        private ICommand m_MoveDownCommand;
        /// <summary>
        /// Assigned inside the InitializeCollection callback in the constructor rather than
        /// directly, and cleared by its destroyer.
        /// </summary>
        private ToolAssemblyTreeItemCollection m_ToolAssemblyTreeItemReferences;
        /// <summary>
        /// Its destroyer is registered in the constructor and copes with a null value.
        /// </summary>
        private DetailsPaneParametersViewModel m_DetailsPaneParameters;

        //----------------------------------------------------------------------
        /// <summary>
        /// Creates the commands, which ask the host, the assembly name and the tree over the host's
        /// holder designer manager; each is released by its destroyer. New tree items open expanded.
        /// </summary>
        public unsafe HolderDesignerManagerViewModel(IHolderDesignerManager* model)
            : base(model)
        {
            // One HostModel is looked up here and captured by every command lambda below, so each
            // command calls Invoke on the same host with its own operation name; for example,
            // executing EditCommand calls host.Invoke("Edit").
            HostModel host = Native.Of(model);
            m_NewToolAssemblyComponentCommand = new DelegateCommand(() => host.Invoke("NewToolAssemblyComponent"));
            // Each destroyer is registered right after its field is set, so the registration order
            // follows the order of creation.
            RegisterPropertyDestroyer(DestroyNewToolAssemblyComponentCommandProperty);
            m_AddComponentAboveCommand = new DelegateCommand(() => host.Invoke("AddComponentAbove"));
            RegisterPropertyDestroyer(DestroyAddComponentAboveCommandProperty);
            m_EditCommand = new DelegateCommand(() => host.Invoke("Edit"));
            RegisterPropertyDestroyer(DestroyEditCommandProperty);
            m_DeleteCommand = new DelegateCommand(() => host.Invoke("Delete"));
            RegisterPropertyDestroyer(DestroyDeleteCommandProperty);
            m_ImportFromLibraryCommand = new DelegateCommand(() => host.Invoke("ImportFromLibrary"));
            RegisterPropertyDestroyer(DestroyImportFromLibraryCommandProperty);
            m_MoveUpCommand = new DelegateCommand(() => host.Invoke("MoveUp"));
            RegisterPropertyDestroyer(DestroyMoveUpCommandProperty);
            m_MoveDownCommand = new DelegateCommand(() => host.Invoke("MoveDown"));
            RegisterPropertyDestroyer(DestroyMoveDownCommandProperty);
            // The name view model gets the host's "AssemblyName" child and is disposed by
            // DestroyAssemblyNameProperty.
            m_AssemblyName = new EditableStringViewModel(host.Child("AssemblyName"));
            RegisterPropertyDestroyer(DestroyAssemblyNameProperty);
            // InitializeCollection receives a setter instead of returning the collection. The cast
            // and subscription at the end of the constructor read
            // m_ToolAssemblyTreeItemReferences, so the setter must have run by the time
            // InitializeCollection returns; otherwise the cast gives null and the += throws
            // NullReferenceException.
            InitializeCollection(collection => m_ToolAssemblyTreeItemReferences = collection, Native.Wrap<IToolAssemblyTreeItemReferenceCollection>(host.Child("ToolAssemblyTreeItemReferences")));
            RegisterPropertyDestroyer(DestroyToolAssemblyTreeItemReferencesProperty);
            // Registered although the constructor never assigns m_DetailsPaneParameters; with a
            // null field the destroyer raises the change and disposes nothing.
            RegisterPropertyDestroyer(DestroyDetailsPaneParametersProperty);
            // The delegate is kept in a field so DisposeMembers can remove the same handler that
            // is added here.
            m_ToolAssemblyTreeItemReferencesCollectionChangedHandler = OnToolAssemblyTreeItemReferencesPropertyChanged;
            ((INotifyCollectionChanged) m_ToolAssemblyTreeItemReferences).CollectionChanged += m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;
            // Runs last, after every property and the handler are in place; its body is empty in
            // this class.
            InitializeLate();
        }

        //----------------------------------------------------------------------
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalize", Justification = "Virtual method in MC team generated code")]
        private void DisposeMembers()
        {
            // The field can already be null if DestroyToolAssemblyTreeItemReferencesProperty has
            // run, and then there is nothing to unsubscribe from; the handler field is cleared in
            // either case.
            if (m_ToolAssemblyTreeItemReferences != null)
            {
                ((INotifyCollectionChanged) this.ToolAssemblyTreeItemReferences).CollectionChanged -= m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;
            }
            m_ToolAssemblyTreeItemReferencesCollectionChangedHandler = null;
        }

        //----------------------------------------------------------------------
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalize", Justification = "Virtual method in generated code")]
        private void InitializeLate()
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This is a command target - no events needed.")]
        [DisplayName("NewToolAssemblyComponentCommand")]
        public ICommand NewToolAssemblyComponentCommand
        {
            // Returns the command built in the constructor, or null once
            // DestroyNewToolAssemblyComponentCommandProperty has run, so bindings must tolerate
            // null during teardown.
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
            get { return m_NewToolAssemblyComponentCommand; }
        }

        /// <seealso cref="NewToolAssemblyComponentCommand"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
        private void DestroyNewToolAssemblyComponentCommandProperty()
        {
            // Sets the shared base flag before touching the field; this method does not reset it.
            m_InPropertyDestroyer = true;
            ICommand value = m_NewToolAssemblyComponentCommand;
            m_NewToolAssemblyComponentCommand = null;
            // Raised after the field is nulled and before the old command is disposed, so a
            // binding that re-reads the property during the event gets null, not a command about
            // to be disposed.
            RaisePropertyChanged("NewToolAssemblyComponentCommand");
            // The as-cast makes a command that does not implement IDisposable a no-op instead of
            // an exception.
            IDisposable disposable = value as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the AddComponentAboveCommand target
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This is a command target - no events needed.")]
        [DisplayName("AddComponentAboveCommand")]
        public ICommand AddComponentAboveCommand
        {
            // Executing this command calls host.Invoke("AddComponentAbove"); the getter returns
            // null after its destroyer.
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
            get { return m_AddComponentAboveCommand; }
        }

        /// <seealso cref="AddComponentAboveCommand"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
        private void DestroyAddComponentAboveCommandProperty()
        {
            // Same sequence as the other command destroyers: flag, take the value, null the field,
            // announce, dispose only if disposable.
            m_InPropertyDestroyer = true;
            ICommand value = m_AddComponentAboveCommand;
            m_AddComponentAboveCommand = null;
            // The string must match the property name exactly, or bindings to
            // AddComponentAboveCommand are not refreshed.
            RaisePropertyChanged("AddComponentAboveCommand");
            IDisposable disposable = value as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the EditCommand target
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This is a command target - no events needed.")]
        [DisplayName("EditCommand")]
        public ICommand EditCommand
        {
            // Executing this command calls host.Invoke("Edit"); null after
            // DestroyEditCommandProperty.
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
            get { return m_EditCommand; }
        }

        /// <seealso cref="EditCommand"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
        private void DestroyEditCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand value = m_EditCommand;
            m_EditCommand = null;
            // Listeners see the change while the old command is still undisposed but no longer
            // reachable through EditCommand.
            RaisePropertyChanged("EditCommand");
            IDisposable disposable = value as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the DeleteCommand target
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This is a command target - no events needed.")]
        [DisplayName("DeleteCommand")]
        public ICommand DeleteCommand
        {
            // Executing this command calls host.Invoke("Delete"); null after its destroyer.
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
            get { return m_DeleteCommand; }
        }

        /// <seealso cref="DeleteCommand"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
        private void DestroyDeleteCommandProperty()
        {
            // Takes the old command into a local first, because the field is nulled before the
            // change is raised and the local is what gets disposed.
            m_InPropertyDestroyer = true;
            ICommand value = m_DeleteCommand;
            m_DeleteCommand = null;
            RaisePropertyChanged("DeleteCommand");
            IDisposable disposable = value as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the ImportFromLibraryCommand target
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This is a command target - no events needed.")]
        [DisplayName("ImportFromLibraryCommand")]
        public ICommand ImportFromLibraryCommand
        {
            // Executing this command calls host.Invoke("ImportFromLibrary"); null after its
            // destroyer.
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
            get { return m_ImportFromLibraryCommand; }
        }

        /// <seealso cref="ImportFromLibraryCommand"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
        private void DestroyImportFromLibraryCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand value = m_ImportFromLibraryCommand;
            m_ImportFromLibraryCommand = null;
            // The announcement precedes disposal so a view bound to this command can unbind before
            // it is released.
            RaisePropertyChanged("ImportFromLibraryCommand");
            IDisposable disposable = value as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the MoveUpCommand target
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This is a command target - no events needed.")]
        [DisplayName("MoveUpCommand")]
        public ICommand MoveUpCommand
        {
            // Executing this command calls host.Invoke("MoveUp"); null after its destroyer.
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
            get { return m_MoveUpCommand; }
        }

        /// <seealso cref="MoveUpCommand"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
        private void DestroyMoveUpCommandProperty()
        {
            // Mirrors the other command destroyers; reordering the null, raise and dispose steps
            // would expose a disposed command through MoveUpCommand.
            m_InPropertyDestroyer = true;
            ICommand value = m_MoveUpCommand;
            m_MoveUpCommand = null;
            RaisePropertyChanged("MoveUpCommand");
            IDisposable disposable = value as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Gets the MoveDownCommand target
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This is a command target - no events needed.")]
        [DisplayName("MoveDownCommand")]
        public ICommand MoveDownCommand
        {
            // Executing this command calls host.Invoke("MoveDown"); null after its destroyer.
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
            [return: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
            get { return m_MoveDownCommand; }
        }

        /// <seealso cref="MoveDownCommand"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a command target - view model should ensure not null.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a command target - view model should ensure not null.")]
        private void DestroyMoveDownCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand value = m_MoveDownCommand;
            m_MoveDownCommand = null;
            // Raised under the exact property name so bindings re-read MoveDownCommand and receive
            // null.
            RaisePropertyChanged("MoveDownCommand");
            IDisposable disposable = value as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Set once in the constructor and cleared only by DestroyAssemblyNameProperty.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Created object is disposed by view model.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Null check is in SetAssemblyName.")]
        private EditableStringViewModel m_AssemblyName;

        /// <summary>
        /// Returns null after DestroyAssemblyNameProperty has run.
        /// </summary>
        public EditableStringViewModel AssemblyName
        {
            get { return m_AssemblyName; }
        }

        private void DestroyAssemblyNameProperty()
        {
            // Unlike the command destroyers, the type is known, so Dispose is called directly
            // after a null check instead of through an as-cast.
            m_InPropertyDestroyer = true;
            var sp = m_AssemblyName;
            m_AssemblyName = null;
            RaisePropertyChanged("AssemblyName");
            if (sp != null)
                sp.Dispose();
        }

        /// <summary>
        /// DisposeMembers reads the collection through this getter when it unsubscribes.
        /// </summary>
        public ToolAssemblyTreeItemCollection ToolAssemblyTreeItemReferences
        {
            get { return m_ToolAssemblyTreeItemReferences; }
        }

        /// <seealso cref="ToolAssemblyTreeItemReferences"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a getter - methods will check for null.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a getter - methods will check for null.")]
        private void DestroyToolAssemblyTreeItemReferencesProperty()
        {
            // In Dispose, DisposeMembers runs before base.Dispose(true), so the collection-changed
            // handler is removed while this field is still set.
            m_InPropertyDestroyer = true;
            var sp = m_ToolAssemblyTreeItemReferences;
            m_ToolAssemblyTreeItemReferences = null;
            RaisePropertyChanged("ToolAssemblyTreeItemReferences");
            if (sp != null)
                sp.Dispose();
        }

        /// <summary>
        /// The constructor sets no value, so this returns null from the start.
        /// </summary>
        public DetailsPaneParametersViewModel DetailsPaneParameters
        {
            get { return m_DetailsPaneParameters; }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a getter - methods will check for null.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a getter - methods will check for null.")]
        private void DestroyDetailsPaneParametersProperty()
        {
            // With a null field this still sets the flag and raises DetailsPaneParameters, but
            // skips Dispose.
            m_InPropertyDestroyer = true;
            var sp = m_DetailsPaneParameters;
            m_DetailsPaneParameters = null;
            RaisePropertyChanged("DetailsPaneParameters");
            if (sp != null)
                sp.Dispose();
        }

        //----------------------------------------------------------------------
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "The callback guarantees not null args.")]
        private void OnToolAssemblyTreeItemReferencesPropertyChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add is handled; Remove, Replace, Move and Reset pass through, so items arriving
            // through a Replace are not expanded here.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // The foreach casts each new item to ToolAssemblyTreeItemReferenceViewModel, and
                // any other item type throws InvalidCastException; an Add of two items sets
                // IsExpanded to true on both.
                foreach (ToolAssemblyTreeItemReferenceViewModel item in e.NewItems)
                {
                    item.IsExpanded = true;
                }
            }

        }

        //----------------------------------------------------------------------
        private NotifyCollectionChangedEventHandler m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;

        //----------------------------------------------------------------------
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalize", Justification = "Virtual method in MC team generated code")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "This is a getter - methods will check for null.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "This is a getter - methods will check for null.")]
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // On explicit disposal the handler is removed first, and the finally makes
            // base.Dispose(true) run even if unsubscribing throws.
            if (disposing)
            {
                try
                {
                    DisposeMembers();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // This path does no work of its own and only passes false to the base.
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
