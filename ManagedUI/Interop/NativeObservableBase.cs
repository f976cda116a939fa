/*
 * Base view model over one native tree item: it holds the item in a TreeItemReferenceHandle,
 * registers RaisePropertyChanged with a TreeItemReferenceObserverHandle, and implements change
 * notification and error reporting for binding. Derived items register their collection setters
 * here. Dispose calls each setter with null, which drops and disposes those collections, and then
 * frees the observer and the item handle in that order. It follows the same pattern as
 * DesignerManagerModelBase over a different native type.
 */
namespace ManagedUI.Interop
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.ExceptionServices;
    using global::System.Runtime.InteropServices;
    using global::System.Windows.Input;
     

    [TypeConverter(typeof(ExpandableObjectConverter))]
    unsafe public partial class NativeObservableBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        #region Fields
        private PropertyChangedEventHandler PropertyChangedEvent;
        private EventHandler<DataErrorsChangedEventArgs> ErrorsChangedEvent;
        /// <summary>
        /// Freed last in Dispose, after the observer. RawNativeModel and HasErrors read through it,
        /// so neither may be used once it is freed.
        /// </summary>
        protected readonly global::TreeItemReferenceHandle m_spNativeModel;
        private readonly global::TreeItemReferenceObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Stored as Delegate so that teardown can call each entry with a single null through
        /// DynamicInvoke.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers;
         
        #endregion

        /// <summary>
        /// Holds the native tree item and observes it: each change of a host value is raised under
        /// its name.
        /// </summary>
        protected unsafe NativeObservableBase(global::IMillToolAssemblyTreeItemReference* model)
        {
            this.m_spNativeModel = new global::TreeItemReferenceHandle(model);
            // The observer callback is a delegate over the virtual RaisePropertyChanged, so an
            // override in a derived item is what the observer reaches.
            this.m_spModelObserverImpl = new global::TreeItemReferenceObserverHandle(global::Module1.Observe<global::TreeItemObserverTarget>(model, this.RaisePropertyChanged));
            this.m_PropertyDestroyers = new List<Delegate>();
        }
         
        #region Events
        public virtual event PropertyChangedEventHandler PropertyChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                // Runs under the instance lock from Synchronized, so simultaneous adds and removes
                // are applied one after the other.
                this.PropertyChangedEvent = (PropertyChangedEventHandler)(Delegate.Combine(this.PropertyChangedEvent, value));
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.PropertyChangedEvent = (PropertyChangedEventHandler)(Delegate.Remove(this.PropertyChangedEvent, value));
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
        {
            // The local copy is what gets invoked, so a handler removed on another thread after
            // this read still gets this one call.
            PropertyChangedEventHandler propertyChangedEventHandler = this.PropertyChangedEvent;
            if (propertyChangedEventHandler != null)
            {
                propertyChangedEventHandler(value0, value1);
            }
        }
        public virtual void RaisePropertyChanged(string propertyName)
        {
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.ErrorsChangedEvent = (EventHandler<DataErrorsChangedEventArgs>)(Delegate.Combine(this.ErrorsChangedEvent, value));
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                this.ErrorsChangedEvent = (EventHandler<DataErrorsChangedEventArgs>)(Delegate.Remove(this.ErrorsChangedEvent, value));
                GC.KeepAlive(this);
            }
        }
        [SpecialName]
        protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
        {
            EventHandler<DataErrorsChangedEventArgs> errorsChangedEventHandler = this.ErrorsChangedEvent;
            if (errorsChangedEventHandler != null)
            {
                errorsChangedEventHandler(value0, value1);
            }
        }
        public void RaiseErrorsChanged(string propertyName)
        {
            this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
         
        #endregion
         
        #region Properties
        /// <summary>
        /// The host's verdict on the whole item; no errors are listed per property.
        /// </summary>
        unsafe public bool HasErrors
        {
            get {
                return global::NativeHost.Native.Of(this.RawNativeModel).Get<bool>("HasErrors");
            }
        }

        public global::System.Collections.IEnumerable GetErrors(string propertyName)
        {
            // No per-name lookup is made: any name, null included, gets the same empty array.
            return Array.Empty<object>();
        }

        unsafe public global::IMillToolAssemblyTreeItemReference* RawNativeModel
        {
            get {
                global::IMillToolAssemblyTreeItemReference* untypedRawNativeModel = this.m_spNativeModel.GetNativeReference();
                GC.KeepAlive(this);
                return untypedRawNativeModel;
            }
        }
         
        #endregion

        #region Methods
        protected void RegisterPropertyDestroyer(Action<TreeItemReferenceCollection> setter)
        {
            // Called from the Children setter for each non-null value. Entries stay in the list
            // and all run when DestroyProperties runs.
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }

        unsafe protected void SetCollection(Action<TreeItemReferenceCollection> setter, global::IMillToolAssemblyTreeItemReferenceCollection* collection)
        {
            // The native collection pointer is reinterpreted as the handle type that the
            // collection constructor takes. The setter, not this method, decides what happens to
            // the collection it replaces.
            setter(new TreeItemReferenceCollection((global::NativeHandleJ*)(collection)));
            GC.KeepAlive(this);
        }

        #endregion

        #region Dispose
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Each later step sits in a finally, so the observer and the item handle are still
                // disposed if an earlier step throws.
                try
                {
                    this.DestroyProperties();
                }
                finally
                {
                    try
                    {
                        this.m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        this.m_spNativeModel.Dispose();
                    }
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        private void DestroyProperties()
        {
            // Calling the combined delegate once with null reaches every command setter combined
            // into it; the field is cleared afterwards.
            Action<ICommand> commandDestroyer = this.m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                commandDestroyer(null);
                this.m_CommandDestroyer = null;
            }
            foreach (Delegate destroyer in this.m_PropertyDestroyers)
            {
                // For a Children setter, the null call stores null, raises Children and disposes
                // the old collection, which takes its items down with it. With null the setter
                // registers nothing, so the list is not changed under the foreach.
                destroyer.DynamicInvoke(new object[] { null });
            }
            // Resets the item handle while its block is still allocated; Dispose frees that block
            // next.
            this.m_spNativeModel.reset();
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
            }
        }
        #endregion
    }
}
