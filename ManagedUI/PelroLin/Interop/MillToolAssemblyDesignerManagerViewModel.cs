/*
 * Presents the mill tool assembly designer dialog as a bindable view model over a native designer
 * manager. The constructor builds ten commands that each invoke a host action by name, plus an
 * editable assembly name, the tree item collection and the details pane, each taken from a host
 * child. Whenever a command, string or collection setter receives a non-null value, it registers a
 * destroyer with the base. Calling that destroyer with null clears the property, raises the change
 * and disposes the old value. Dispose first removes the tree collection handler and then hands
 * over to base disposal.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows.Input;
using ManagedUI.Controls.Commands;
using ManagedUI.Interop;
using NativeHost;

namespace PelroLin.Interop
{
    /// <summary>
    /// Implements the ViewModel for a MillToolAssemblyDesignerManager.
    /// </summary>
    public class MillToolAssemblyDesignerManagerViewModel :
        DesignerManagerModelBase
    {
        private bool m_IsDisposed;
        /// <summary>
        /// Creates the dialog's commands, which ask the host, the assembly name and the tree over the
        /// host's manager; their setters register their destroyers. New tree items open expanded. The
        /// details pane over the host's pane is shown here but not owned: whoever takes it from here
        /// disposes it.
        /// </summary>
        public unsafe MillToolAssemblyDesignerManagerViewModel(IMillToolAssemblyDesignerManager* model)
            : base(model)
        {
            // Every command lambda captures host, so each command calls into the same host model
            // object for as long as the command lives.
            HostModel host = Native.Of(model);
            // Each assignment goes through a private setter that registers a destroyer and raises
            // PropertyChanged; the fields start null, so nothing old is disposed here.
            OKCommand = new DelegateCommand(() => host.Invoke("OK"));
            CancelCommand = new DelegateCommand(() => host.Invoke("Cancel"));
            OKNewCommand = new DelegateCommand(() => host.Invoke("OKNew"));
            HelpCommand = new DelegateCommand(() => host.Invoke("Help"));
            NewComponentCommand = new DelegateCommand(() => host.Invoke("NewComponent"));
            AddComponentAboveCommand = new DelegateCommand(() => host.Invoke("AddComponentAbove"));
            EditCommand = new DelegateCommand(() => host.Invoke("Edit"));
            DeleteCommand = new DelegateCommand(() => host.Invoke("Delete"));
            ImportFromLibraryCommand = new DelegateCommand(() => host.Invoke("ImportFromLibrary"));
            ImportFromLibraryAboveCommand = new DelegateCommand(() => host.Invoke("ImportFromLibraryAbove"));
            // The view model wraps the host child of the same name, and the AssemblyName setter
            // registers it through RegisterStringDestroyer.
            AssemblyName = new EditableStringViewModel(host.Child("AssemblyName"));
            // The lambda assigns through the property setter, so the collection also registers a
            // destroyer and raises its change. The host child is first wrapped as the tree item
            // collection interface.
            SetCollection(collection => MillToolAssemblyTreeItemReferences = collection, Native.Wrap<IMillToolAssemblyTreeItemReferenceCollection>(host.Child("MillToolAssemblyTreeItemReferences")));
            // The pane is built from the host child wrapped as IMillDetailsPaneParameters.
            MillDetailsPaneParameters = new MillDetailsPaneParametersViewModel(Native.Wrap<IMillDetailsPaneParameters>(host.Child("MillDetailsPaneParameters")));
            // The handler is kept in a field so Deinitialize removes the same delegate instance.
            // By the next line the backing field must be non-null, or the subscription throws
            // NullReferenceException, and the collection must implement INotifyCollectionChanged
            // or the cast throws.
            m_MillToolAssemblyTreeItemReferencesCollectionChangedHandler = OnMillToolAssemblyTreeItemReferencesPropertyChanged;
            ((INotifyCollectionChanged)m_MillToolAssemblyTreeItemReferences).CollectionChanged += m_MillToolAssemblyTreeItemReferencesCollectionChangedHandler;
        }
        /// <summary>
        /// Each command's DisplayName matches the action name that the constructor passes to
        /// host.Invoke.
        /// </summary>
        [DisplayName("OK")]
        public ICommand OKCommand
        {
            get
            {
                return m_OKCommand;
            }
            // A non-null value registers a setter lambda with the base chain. A changed value
            // replaces the field, raises PropertyChanged and then disposes the old command if it
            // is IDisposable. Trace: the constructor assigns a new command, so one destroyer is
            // registered, the field goes from null to the command and nothing is disposed. During
            // disposal the destroyer is called with null, which registers nothing, clears the
            // field, raises the change and disposes the command if it implements IDisposable.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(new Action<ICommand>((val) => OKCommand = val));
                }
                // The comparison is by reference, so assigning the same command again raises no
                // event, but the null check above has already registered another destroyer.
                if (m_OKCommand != value)
                {
                    object oldCommandWrapper = m_OKCommand;
                    m_OKCommand = value;
                    // Listeners see the new value while the old command is still intact; it is
                    // disposed only afterwards.
                    RaisePropertyChanged("OKCommand");
                    if (oldCommandWrapper is IDisposable disposable)
                        disposable.Dispose();
                }
            }
        }
        private ICommand m_OKCommand;
        [DisplayName("Cancel")]
        public ICommand CancelCommand
        {
            get
            {
                return m_CancelCommand;
            }
            // Same register, replace, notify and dispose steps as OKCommand; this destroyer clears
            // CancelCommand.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(new Action<ICommand>((val) => CancelCommand = val));
                }
                if (m_CancelCommand != value)
                {
                    object oldCommandWrapper = m_CancelCommand;
                    m_CancelCommand = value;
                    RaisePropertyChanged("CancelCommand");
                    if (oldCommandWrapper is IDisposable disposable)
                        disposable.Dispose();
                }
            }
        }
        private ICommand m_CancelCommand;
        [DisplayName("OKNew")]
        public ICommand OKNewCommand
        {
            get
            {
                return m_OKNewCommand;
            }
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(new Action<ICommand>((val) => OKNewCommand = val));
                }
                if (m_OKNewCommand != value)
                {
                    object oldCommandWrapper = m_OKNewCommand;
                    m_OKNewCommand = value;
                    RaisePropertyChanged("OKNewCommand");
                    if (oldCommandWrapper is IDisposable disposable)
                        disposable.Dispose();
                }
            }
        }
        private ICommand m_OKNewCommand;
        [DisplayName("Help")]
        public ICommand HelpCommand
        {
            get
            {
                return m_HelpCommand;
            }
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(new Action<ICommand>((val) => HelpCommand = val));
                }
                if (m_HelpCommand != value)
                {
                    object oldCommandWrapper = m_HelpCommand;
                    m_HelpCommand = value;
                    RaisePropertyChanged("HelpCommand");
                    if (oldCommandWrapper is IDisposable disposable)
                        disposable.Dispose();
                }
            }
        }
        private ICommand m_HelpCommand;
        [DisplayName("NewComponent")]
        public ICommand NewComponentCommand
        {
            get
            {
                return m_NewComponentCommand;
            }
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(new Action<ICommand>((val) => NewComponentCommand = val));
                }
                if (m_NewComponentCommand != value)
                {
                    object oldCommandWrapper = m_NewComponentCommand;
                    m_NewComponentCommand = value;
                    RaisePropertyChanged("NewComponentCommand");
                    if (oldCommandWrapper is IDisposable disposable)
                        disposable.Dispose();
                }
            }
        }
        private ICommand m_NewComponentCommand;
        [DisplayName("AddComponentAbove")]
        public ICommand AddComponentAboveCommand
        {
            get
            {
                return m_AddComponentAboveCommand;
            }
            // Same steps as OKCommand; this destroyer clears AddComponentAboveCommand.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(new Action<ICommand>((val) => AddComponentAboveCommand = val));
                }
                if (m_AddComponentAboveCommand != value)
                {
                    object oldCommandWrapper = m_AddComponentAboveCommand;
                    m_AddComponentAboveCommand = value;
                    RaisePropertyChanged("AddComponentAboveCommand");
                    if (oldCommandWrapper is IDisposable disposable)
                        disposable.Dispose();
                }
            }
        }
        private ICommand m_AddComponentAboveCommand;
        [DisplayName("Edit")]
        public ICommand EditCommand
        {
            get
            {
                return m_EditCommand;
            }
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(new Action<ICommand>((val) => EditCommand = val));
                }
                if (m_EditCommand != value)
                {
                    object oldCommandWrapper = m_EditCommand;
                    m_EditCommand = value;
                    RaisePropertyChanged("EditCommand");
                    if (oldCommandWrapper is IDisposable disposable)
                        disposable.Dispose();
                }
            }
        }
        private ICommand m_EditCommand;
        [DisplayName("Delete")]
        public ICommand DeleteCommand
        {
            get
            {
                return m_DeleteCommand;
            }
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(new Action<ICommand>((val) => DeleteCommand = val));
                }
                if (m_DeleteCommand != value)
                {
                    object oldCommandWrapper = m_DeleteCommand;
                    m_DeleteCommand = value;
                    RaisePropertyChanged("DeleteCommand");
                    if (oldCommandWrapper is IDisposable disposable)
                        disposable.Dispose();
                }
            }
        }
        private ICommand m_DeleteCommand;
        [DisplayName("ImportFromLibrary")]
        public ICommand ImportFromLibraryCommand
        {
            get
            {
                return m_ImportFromLibraryCommand;
            }
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(new Action<ICommand>((val) => ImportFromLibraryCommand = val));
                }
                if (m_ImportFromLibraryCommand != value)
                {
                    object oldCommandWrapper = m_ImportFromLibraryCommand;
                    m_ImportFromLibraryCommand = value;
                    RaisePropertyChanged("ImportFromLibraryCommand");
                    if (oldCommandWrapper is IDisposable disposable)
                        disposable.Dispose();
                }
            }
        }
        private ICommand m_ImportFromLibraryCommand;
        [DisplayName("ImportFromLibraryAbove")]
        public ICommand ImportFromLibraryAboveCommand
        {
            get
            {
                return m_ImportFromLibraryAboveCommand;
            }
            // Same steps as OKCommand; this destroyer clears ImportFromLibraryAboveCommand.
            private set
            {
                if (value != null)
                {
                    RegisterCommandDestroyer(new Action<ICommand>((val) => ImportFromLibraryAboveCommand = val));
                }
                if (m_ImportFromLibraryAboveCommand != value)
                {
                    object oldCommandWrapper = m_ImportFromLibraryAboveCommand;
                    m_ImportFromLibraryAboveCommand = value;
                    RaisePropertyChanged("ImportFromLibraryAboveCommand");
                    if (oldCommandWrapper is IDisposable disposable)
                        disposable.Dispose();
                }
            }
        }
        private ICommand m_ImportFromLibraryAboveCommand;
        public EditableStringViewModel AssemblyName
        {
            get
            {
                return m_AssemblyName;
            }
            // Follows the command setters, but registers through RegisterStringDestroyer and
            // disposes the replaced view model through the null-conditional call.
            private set
            {
                if (value != null)
                {
                    RegisterStringDestroyer(new Action<EditableStringViewModel>((val) => AssemblyName = val));
                }
                if (m_AssemblyName != value)
                {
                    EditableStringViewModel viewModel = m_AssemblyName;
                    m_AssemblyName = value;
                    RaisePropertyChanged("AssemblyName");
                    viewModel?.Dispose();
                }
            }
        }
        private EditableStringViewModel m_AssemblyName;
        public TreeItemReferenceCollection MillToolAssemblyTreeItemReferences
        {
            get
            {
                return m_MillToolAssemblyTreeItemReferences;
            }
            // Registers through RegisterCollectionDestroyer, and a replaced collection is disposed
            // after the change is raised.
            private set
            {
                if (value != null)
                {
                    RegisterCollectionDestroyer(new Action<TreeItemReferenceCollection>((val) => MillToolAssemblyTreeItemReferences = val));
                }
                if (m_MillToolAssemblyTreeItemReferences != value)
                {
                    TreeItemReferenceCollection viewModel = m_MillToolAssemblyTreeItemReferences;
                    m_MillToolAssemblyTreeItemReferences = value;
                    RaisePropertyChanged("MillToolAssemblyTreeItemReferences");
                    viewModel?.Dispose();
                }
            }
        }
        private TreeItemReferenceCollection m_MillToolAssemblyTreeItemReferences;
        public MillDetailsPaneParametersViewModel MillDetailsPaneParameters
        {
            get
            {
                return m_MillDetailsPaneParameters;
            }
            private set
            {
                // Only a reference check: this setter registers no destroyer and disposes nothing.
                if (!ReferenceEquals(m_MillDetailsPaneParameters, value))
                {
                    m_MillDetailsPaneParameters = value;
                    RaisePropertyChanged("MillDetailsPaneParameters");
                }
            }
        }
        private MillDetailsPaneParametersViewModel m_MillDetailsPaneParameters;
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // With disposing false only the base runs, so the handler is removed only on the
            // explicit path.
            if (disposing == false)
            {
                base.Dispose(false);
            }
            else
            {
                // The handler is removed first, while the field still holds the collection; the
                // finally runs base disposal even if Deinitialize throws.
                try
                {
                    Deinitialize();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
        }
        private void Deinitialize()
        {
            // The local copy and null check let this run when the field is null; the removed
            // delegate is the same instance the constructor added.
            TreeItemReferenceCollection references = m_MillToolAssemblyTreeItemReferences;
            if (references != null)
            {
                ((INotifyCollectionChanged)references).CollectionChanged -= m_MillToolAssemblyTreeItemReferencesCollectionChangedHandler;
            }
        }
        private void OnMillToolAssemblyTreeItemReferencesPropertyChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add is handled; removals, moves, replacements and resets leave items as they
            // are. foreach casts each new item to MillToolAssemblyTreeItemReferenceViewModel, so
            // an item of another type throws InvalidCastException. Example: a batch adding two
            // items sets IsExpanded on both.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (MillToolAssemblyTreeItemReferenceViewModel item in e.NewItems)
                {
                    item.IsExpanded = true;
                }
            }
        }
        private NotifyCollectionChangedEventHandler m_MillToolAssemblyTreeItemReferencesCollectionChangedHandler;
    }
}
