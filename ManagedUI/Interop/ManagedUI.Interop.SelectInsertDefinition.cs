/*
 * Wraps a native select-insert definition manager in view models that raise change notifications
 * and tear down their wrapped values in a fixed order. NativeViewModelBase owns a handle to the
 * native manager and an observer handle whose callback is RaisePropertyChanged.
 * SelectInsertDefinitionManagerViewModel builds its commands, tree collection and two editable
 * flags from children of the host model. Each property setter, when given a non-null value,
 * registers a lambda that later sets that property back to null. Dispose runs those lambdas first,
 * which disposes each wrapped value, then releases the observer and finally the native model
 * handle.
 */
#nullable disable
namespace ManagedUI.Interop
{
    [global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
    public partial class NativeViewModelBase : global::System.ComponentModel.INotifyPropertyChanged, global::System.ComponentModel.INotifyDataErrorInfo, global::System.IDisposable
    {
        /// <summary>
        /// Backing delegate for PropertyChanged; the custom add and remove accessors combine into
        /// it and remove from it while holding a lock on this instance.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler_;
        private global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChangedEventHandler_;
        /// <summary>
        /// Owns the native manager. RawNativeModel reads through it, ResetPropertiesToUninitialized
        /// resets it, and Dispose releases it last.
        /// </summary>
        protected readonly global::SelectInsertDefinitionHandle m_spNativeModel;
        /// <summary>
        /// Keeps the native observer registration that forwards host changes to
        /// RaisePropertyChanged. It is disposed after the properties are reset and before
        /// m_spNativeModel.
        /// </summary>
        private readonly global::SelectInsertObserverHandle m_spModelObserverImpl;
        private global::System.Boolean m_IsDisposed;
        /// <summary>
        /// Multicast delegate built with += by RegisterCommandDestroyer, so one call with null
        /// reaches every command setter registered so far.
        /// </summary>
        private global::System.Action<global::System.Windows.Input.ICommand> m_CommandDestroyer;
        /// <summary>
        /// Holds setters of differing Action&lt;T&gt; types, which is why each is stored as
        /// Delegate and called through DynamicInvoke.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::System.Delegate> m_PropertyDestroyers;

        /// <summary>
        /// Holds the native model and observes it: each change of a host value is raised under its
        /// name.
        /// </summary>
        protected unsafe NativeViewModelBase(global::ISelectInsertDefinitionManager* model)
        {
            m_spNativeModel = new global::SelectInsertDefinitionHandle(model);
            // The observer gets its own handle so Dispose can release it separately from the model
            // handle, and before it.
            m_spModelObserverImpl = new global::SelectInsertObserverHandle(global::Module1.Observe<global::NativeSelectInsertObserver>(model, RaisePropertyChanged));
            m_PropertyDestroyers = new global::System.Collections.Generic.List<global::System.Delegate>();
        }

        /// <summary>
        /// The host's verdict on the whole model; no errors are listed per property.
        /// </summary>
        public unsafe global::System.Boolean HasErrors
        {
            get
            {
                // Reads the host's "HasErrors" value through RawNativeModel on every call; nothing
                // is cached on the managed side.
                return global::NativeHost.Native.Of(RawNativeModel).Get<global::System.Boolean>("HasErrors");
            }
        }

        /// <summary>
        /// Any name, null or empty included, yields the shared empty array from Array.Empty, so
        /// nothing is allocated per call.
        /// </summary>
        public global::System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return global::System.Array.Empty<global::System.Object>();
        }

        /// <summary>
        /// Runs every registered destroyer with null before the native model is reset, so each
        /// wrapped value is disposed while m_spNativeModel still holds the manager.
        /// </summary>
        private void ResetPropertiesToUninitialized()
        {
            var __commandDestroyer = m_CommandDestroyer;
            if (__commandDestroyer != null) {
                // Calling the multicast delegate with null runs each command setter; a null value
                // registers nothing, so the chain isn't altered mid-call. Clearing it afterwards
                // makes a second reset skip the commands.
                __commandDestroyer(null);
                m_CommandDestroyer = null;
            }
            // Setters given null add no destroyer, which keeps the list unchanged while it is
            // enumerated; adding inside the foreach would make the enumerator throw
            // InvalidOperationException. The list is not cleared, so a second reset calls each
            // setter again, finds the field already null, and does nothing.
            foreach (var __propertyDestroyer in m_PropertyDestroyers) {
                __propertyDestroyer.DynamicInvoke(new global::System.Object[] { null });
            }
            // Comes after all destroyers, so none of them runs against a reset model.
            m_spNativeModel.reset();
            if (!m_IsDisposed) {
                m_IsDisposed = true;
            }
        }

        public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized on an instance accessor locks this object, so concurrent subscribes and
            // unsubscribes don't lose updates to the combined delegate.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [global::System.Runtime.CompilerServices.SpecialName]
            add {
                PropertyChangedEventHandler_ = (global::System.ComponentModel.PropertyChangedEventHandler) global::System.Delegate.Combine(PropertyChangedEventHandler_, value);
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [global::System.Runtime.CompilerServices.SpecialName]
            remove {
                PropertyChangedEventHandler_ = (global::System.ComponentModel.PropertyChangedEventHandler) global::System.Delegate.Remove(PropertyChangedEventHandler_, value);
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_PropertyChanged(global::System.Object value0, global::System.ComponentModel.PropertyChangedEventArgs value1)
        {
            // Copying to a local first means a remove on another thread between the null check and
            // the call can't turn the call into a null dereference.
            var __eventHandler = PropertyChangedEventHandler_;
            if (__eventHandler != null)
                __eventHandler(value0, value1);
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            // Every property setter and the native observer come through here, so a subclass
            // overriding it sees all notifications.
            raise_PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        public virtual event global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChanged
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [global::System.Runtime.CompilerServices.SpecialName]
            add {
                ErrorsChangedEventHandler_ = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>) global::System.Delegate.Combine(ErrorsChangedEventHandler_, value);
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            [global::System.Runtime.CompilerServices.SpecialName]
            remove {
                ErrorsChangedEventHandler_ = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>) global::System.Delegate.Remove(ErrorsChangedEventHandler_, value);
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_ErrorsChanged(global::System.Object value0, global::System.ComponentModel.DataErrorsChangedEventArgs value1)
        {
            var __eventHandler = ErrorsChangedEventHandler_;
            if (__eventHandler != null)
                __eventHandler(value0, value1);
        }

        public void RaiseErrorsChanged(string propertyName)
        {
            // Wraps the name in DataErrorsChangedEventArgs and passes this as sender, mirroring
            // RaisePropertyChanged.
            raise_ErrorsChanged(this, new global::System.ComponentModel.DataErrorsChangedEventArgs(propertyName));
        }
        public unsafe global::ISelectInsertDefinitionManager* RawNativeModel
        {
            get
            {
                var __ptr = m_spNativeModel.GetManager();
                // Keeps this object, and with it the handle that owns the native block, from being
                // collected before the raw pointer has been read out.
                global::System.GC.KeepAlive(this);
                return __ptr;
            }
        }

        /// <summary>
        /// Records a setter for a collection property. Dispose later calls it with null, which
        /// makes the setter dispose the current collection.
        /// </summary>
        protected void RegisterPropertyDestroyer(global::System.Action<global::ManagedUI.Interop.ToolAssemblyTreeItemCollection> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }

        protected void RegisterBoolPropertyDestroyer(global::System.Action<global::ManagedUI.Interop.EditableBoolViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            global::System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Unlike property destroyers, command setters are combined into one delegate rather than
        /// stored in the list.
        /// </summary>
        protected void RegisterCommandDestroyer(global::System.Action<global::System.Windows.Input.ICommand> setter)
        {
            m_CommandDestroyer += setter;
            global::System.GC.KeepAlive(this);
        }

        protected unsafe void SetCollectionProperty(global::System.Action<global::ManagedUI.Interop.ToolAssemblyTreeItemCollection> setter, global::IToolAssemblyTreeItemReferenceCollection* collection)
        {
            // The raw pointer is reinterpreted as NativeHandleM* and wrapped in a new managed
            // collection. The setter then registers the destroyer and raises the change.
            setter(new global::ManagedUI.Interop.ToolAssemblyTreeItemCollection((global::NativeHandleM*)collection));
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
        {
            // Only the explicit path does work; Dispose(false) leaves everything untouched.
            if (A_0) {
                // The nested finally blocks release the observer and then the native model even if
                // a destroyer throws, always in that order.
                try {
                    {
                        ResetPropertiesToUninitialized();
                    }
                }
                finally {
                    try {
                        m_spModelObserverImpl.Dispose();
                    }
                    finally {
                        try {
                            m_spNativeModel.Dispose();
                        }
                        finally {
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize after Dispose(true) stops any finalizer from running a release path
            // again.
            global::System.GC.SuppressFinalize(this);
            global::System.GC.KeepAlive(this);
        }
    }
}
namespace PelroLin.Interop
{
    /// <summary>
    /// View model for the select-insert dialog: three commands, a tree of tool assembly references
    /// and two visibility flags, all created in the constructor from the host model.
    /// </summary>
    public class SelectInsertDefinitionManagerViewModel : global::ManagedUI.Interop.NativeViewModelBase
    {
        private global::System.Windows.Input.ICommand m_OKCommand;
        private global::System.Windows.Input.ICommand m_CancelCommand;
        private global::System.Windows.Input.ICommand m_HelpCommand;
        private global::ManagedUI.Interop.ToolAssemblyTreeItemCollection m_ToolAssemblyTreeItemReferences;
        private global::ManagedUI.Interop.EditableBoolViewModel m_IsSolidModelVisible;
        private global::ManagedUI.Interop.EditableBoolViewModel m_IsBoundaryVisible;
        private global::PelroLin.Interop.DetailsPaneParametersViewModel m_DetailsPaneParameters;
        /// <summary>
        /// Stored so Dispose can unsubscribe the very delegate the constructor attached.
        /// </summary>
        private global::System.Collections.Specialized.NotifyCollectionChangedEventHandler m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;

        /// <summary>
        /// Creates the dialog's commands, which ask the host, the tree and the two visibility values
        /// over the host's manager; their setters register their destroyers. New tree items open
        /// expanded.
        /// </summary>
        public unsafe SelectInsertDefinitionManagerViewModel(global::ISelectInsertDefinitionManager* model)
            : base(model)
        {
            // One host wrapper serves every lambda below, so the commands call into the same host
            // object that supplied the child values.
            global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
            // Each command setter also registers a destroyer, so these DelegateCommand instances
            // are dropped, and disposed if they implement IDisposable, when the view model is
            // disposed.
            OKCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("OK"));
            CancelCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("Cancel"));
            HelpCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("Help"));
            // This must run before the CollectionChanged subscription below. That cast of a null
            // field yields null, and the += would then throw NullReferenceException.
            SetCollectionProperty(collection => ToolAssemblyTreeItemReferences = collection, global::NativeHost.Native.Wrap<global::IToolAssemblyTreeItemReferenceCollection>(host.Child("ToolAssemblyTreeItemReferences")));
            // Each flag wraps a host child. Its setter registers a destroyer, so Dispose later
            // sets the flag to null and disposes this instance.
            IsSolidModelVisible = new global::ManagedUI.Interop.EditableBoolViewModel(host.Child("IsSolidModelVisible"));
            IsBoundaryVisible = new global::ManagedUI.Interop.EditableBoolViewModel(host.Child("IsBoundaryVisible"));
            m_ToolAssemblyTreeItemReferencesCollectionChangedHandler = OnToolAssemblyTreeItemReferencesPropertyChanged;
            ((global::System.Collections.Specialized.INotifyCollectionChanged) m_ToolAssemblyTreeItemReferences).CollectionChanged += m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;
        }

        [global::System.ComponentModel.DisplayName("OK")]
        public global::System.Windows.Input.ICommand OKCommand
        {
            get
            {
                return m_OKCommand;
            }
            private set
            {
                if (value != null) {
                    // Registering happens before the equality check, so setting the same command
                    // again still adds another destroyer to the chain. That is harmless, because
                    // later calls with null find the field already null.
                    RegisterCommandDestroyer(command => OKCommand = command);
                }
                // Example: on Dispose the destroyer runs OKCommand = null. Nothing registers
                // because the value is null; the field holds a command, so it becomes null,
                // "OKCommand" is raised, and the old DelegateCommand is disposed if it is
                // IDisposable.
                if (m_OKCommand != value) {
                    var __oldValue = m_OKCommand;
                    m_OKCommand = value;
                    RaisePropertyChanged("OKCommand");
                    // The old command is disposed only after listeners have been told of the
                    // replacement; a command that isn't IDisposable is simply dropped.
                    var __disposableOldValue = (__oldValue as global::System.IDisposable);
                    if (__disposableOldValue != null) {
                        __disposableOldValue.Dispose();
                    }
                }
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.ComponentModel.DisplayName("Cancel")]
        public global::System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return m_CancelCommand;
            }
            private set
            {
                if (value != null) {
                    RegisterCommandDestroyer(command => CancelCommand = command);
                }
                // Same replace, announce, then dispose order as OKCommand.
                if (m_CancelCommand != value) {
                    var __oldValue = m_CancelCommand;
                    m_CancelCommand = value;
                    RaisePropertyChanged("CancelCommand");
                    var __disposableOldValue = (__oldValue as global::System.IDisposable);
                    if (__disposableOldValue != null) {
                        __disposableOldValue.Dispose();
                    }
                }
                global::System.GC.KeepAlive(this);
            }
        }

        [global::System.ComponentModel.DisplayName("Help")]
        public global::System.Windows.Input.ICommand HelpCommand
        {
            get
            {
                return m_HelpCommand;
            }
            private set
            {
                if (value != null) {
                    RegisterCommandDestroyer(command => HelpCommand = command);
                }
                if (m_HelpCommand != value) {
                    var __oldValue = m_HelpCommand;
                    m_HelpCommand = value;
                    // The name passed here must match the property name for bindings to refresh.
                    RaisePropertyChanged("HelpCommand");
                    var __disposableOldValue = (__oldValue as global::System.IDisposable);
                    if (__disposableOldValue != null) {
                        __disposableOldValue.Dispose();
                    }
                }
                global::System.GC.KeepAlive(this);
            }
        }

        public global::ManagedUI.Interop.ToolAssemblyTreeItemCollection ToolAssemblyTreeItemReferences
        {
            get
            {
                return m_ToolAssemblyTreeItemReferences;
            }
            private set
            {
                if (value != null) {
                    // Registered through the collection-typed RegisterPropertyDestroyer, so
                    // Dispose sets this property to null and thereby disposes the tree collection.
                    RegisterPropertyDestroyer(collection => ToolAssemblyTreeItemReferences = collection);
                }
                // The object cast forces a reference comparison regardless of any operators the
                // collection type defines.
                if ((object) m_ToolAssemblyTreeItemReferences != value) {
                    var __oldValue = m_ToolAssemblyTreeItemReferences;
                    m_ToolAssemblyTreeItemReferences = value;
                    RaisePropertyChanged("ToolAssemblyTreeItemReferences");
                    // The old collection is disposed through its own Dispose method, with no
                    // IDisposable cast as the commands need.
                    if (__oldValue != null) {
                        __oldValue.Dispose();
                    }
                }
                global::System.GC.KeepAlive(this);
            }
        }

        public global::ManagedUI.Interop.EditableBoolViewModel IsSolidModelVisible
        {
            get
            {
                return m_IsSolidModelVisible;
            }
            private set
            {
                if ((object) value != null) {
                    // Uses the bool-typed registration; both visibility flags end up in the same
                    // destroyer list as the tree collection.
                    RegisterBoolPropertyDestroyer(property => IsSolidModelVisible = property);
                }
                if ((object) m_IsSolidModelVisible != value) {
                    var __oldValue = m_IsSolidModelVisible;
                    m_IsSolidModelVisible = value;
                    RaisePropertyChanged("IsSolidModelVisible");
                    if ((object) __oldValue != null) {
                        __oldValue.Dispose();
                    }
                }
                global::System.GC.KeepAlive(this);
            }
        }

        public global::ManagedUI.Interop.EditableBoolViewModel IsBoundaryVisible
        {
            get
            {
                return m_IsBoundaryVisible;
            }
            private set
            {
                if ((object) value != null) {
                    RegisterBoolPropertyDestroyer(property => IsBoundaryVisible = property);
                }
                if ((object) m_IsBoundaryVisible != value) {
                    var __oldValue = m_IsBoundaryVisible;
                    m_IsBoundaryVisible = value;
                    RaisePropertyChanged("IsBoundaryVisible");
                    if ((object) __oldValue != null) {
                        __oldValue.Dispose();
                    }
                }
                global::System.GC.KeepAlive(this);
            }
        }

        public global::PelroLin.Interop.DetailsPaneParametersViewModel DetailsPaneParameters
        {
            get
            {
                return m_DetailsPaneParameters;
            }
            private set
            {
                // This setter registers no destroyer and disposes nothing, so Dispose does not
                // reset or release the details pane value through the destroyer list.
                if ((object) m_DetailsPaneParameters != value)
                {
                    m_DetailsPaneParameters = value;
                    RaisePropertyChanged("DetailsPaneParameters");
                }
            }
        }

        /// <summary>
        /// Forwards unchanged to the base, which raises PropertyChanged with this as sender.
        /// </summary>
        public override void RaisePropertyChanged(string propertyName)
        {
            base.RaisePropertyChanged(propertyName);
        }
        private void OnToolAssemblyTreeItemReferencesPropertyChanged(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions are handled; Remove, Replace, Move and Reset pass through
            // untouched. Each new item is cast to ToolAssemblyTreeItemReferenceViewModel, so an
            // item of another type makes the foreach throw InvalidCastException.
            if (e.Action == global::System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (global::PelroLin.Interop.ToolAssemblyTreeItemReferenceViewModel addedItem in e.NewItems)
                {
                    addedItem.IsExpanded = true;
                }
            }
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] global::System.Boolean A_0)
        {
            if (A_0) {
                // Unsubscribing comes before base.Dispose(true), whose destroyers set
                // ToolAssemblyTreeItemReferences to null and dispose the collection. The handler
                // is therefore removed while the collection object is still live.
                try {
                    {
                        // Disconnect event handlers to avoid possible memory leaks.
                        if (m_ToolAssemblyTreeItemReferences is not null)
                        {
                            ((global::System.Collections.Specialized.INotifyCollectionChanged) m_ToolAssemblyTreeItemReferences).CollectionChanged -= m_ToolAssemblyTreeItemReferencesCollectionChangedHandler;
                        }
                        global::System.GC.KeepAlive(this);
                    }
                }
                finally {
                    // Runs even if unsubscribing throws, so the base destroyers and native handles
                    // are still released.
                    base.Dispose(true);
                }
            }
            else {
                try {
                }
                finally {
                    // Only forwards to the base, whose Dispose(false) does nothing.
                    base.Dispose(false);
                }
            }
        }
    }
}
