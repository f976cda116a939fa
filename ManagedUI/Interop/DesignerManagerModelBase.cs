/*
 * Base view model over a native designer manager: it holds the manager in a
 * DesignerManagerHandle2, registers RaisePropertyChanged as the observer callback, and exposes the
 * host's error state for data binding. Derived view models register setters as destroyers. At
 * Dispose each destroyer is called with null, so property values are dropped and disposed before
 * the observer and then the manager handle are freed. Event add and remove are synchronized on the
 * instance, and raising copies the delegate first.
 */
namespace ManagedUI.Interop
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Diagnostics.Contracts;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.ExceptionServices;
    using global::System.Runtime.InteropServices;
    using global::System.Windows.Input;
    using global::Microsoft.Win32.SafeHandles;
    using global::PelroLin.Interop;
     

    [TypeConverter(typeof(ExpandableObjectConverter))]
    unsafe public partial class DesignerManagerModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        #region Fields
        private PropertyChangedEventHandler PropertyChangedEvent;
        private EventHandler<DataErrorsChangedEventArgs> ErrorsChangedEvent;
        protected readonly global::DesignerManagerHandle2 m_spNativeModel;
        private readonly global::DesignerManagerObserverHandle m_spModelObserverImpl;
        private bool m_IsDisposed;
        /// <summary>
        /// One multicast delegate: each RegisterCommandDestroyer call is combined into it, so a
        /// single invocation reaches every registered command setter.
        /// </summary>
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Holds setters of different delegate types side by side. Each takes one reference-type
        /// parameter, which lets teardown call them all through DynamicInvoke with a single null.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers;
         
        #endregion

        /// <summary>
        /// Holds the native manager and observes it: each change of a host value is raised under its
        /// name.
        /// </summary>
        protected unsafe DesignerManagerModelBase(global::IMillToolAssemblyDesignerManager* model)
        {
            this.m_spNativeModel = new global::DesignerManagerHandle2(model);
            // The callback is a delegate bound to this instance. The observer it is handed to is
            // disposed in Dispose before the manager handle.
            this.m_spModelObserverImpl = new global::DesignerManagerObserverHandle(global::Module1.Observe<global::DesignerManagerObserverTarget>(model, this.RaisePropertyChanged));
            this.m_PropertyDestroyers = new List<Delegate>();
        }
         
        #region Events
        //
        // Events
        //
        public virtual event PropertyChangedEventHandler PropertyChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                // Synchronized locks on the instance, so concurrent subscribes and unsubscribes
                // cannot lose each other's combine or remove.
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
            // Copying the field first means a remove on another thread between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler propertyChangedEventHandler = this.PropertyChangedEvent;
            if (propertyChangedEventHandler != null)
            {
                propertyChangedEventHandler(value0, value1);
            }
        }
        /// <summary>
        /// Virtual, and the constructor bound the observer callback through this instance, so an
        /// override in a derived class is what the observer reaches.
        /// </summary>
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
        /// The host's verdict on the whole model; no errors are listed per property.
        /// </summary>
        unsafe public bool HasErrors
        {
            get {
                return global::NativeHost.Native.Of(this.RawNativeModel).Get<bool>("HasErrors");
            }
        }

        public global::System.Collections.IEnumerable GetErrors(string propertyName)
        {
            // Returns the same empty array for every name, null and empty included.
            return Array.Empty<object>();
        }

        unsafe public global::IMillToolAssemblyDesignerManager* RawNativeModel
        {
            get {
                // Reads through the handle's block, so it must not be used after Dispose has freed
                // that block.
                global::IMillToolAssemblyDesignerManager* untypedRawNativeModel = this.m_spNativeModel.GetNativeManager();
                GC.KeepAlive(this);
                return untypedRawNativeModel;
            }
        }
         
        #endregion

        #region Methods
        protected void RegisterCollectionDestroyer(Action<TreeItemReferenceCollection> setter)
        {
            // Collection and string setters share one list. Nothing here removes an entry, so each
            // registration is called once per teardown.
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }
        protected void RegisterStringDestroyer(Action<EditableStringViewModel> setter)
        {
            this.m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }
        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            this.m_CommandDestroyer = (Action<ICommand>)(Delegate.Combine(this.m_CommandDestroyer, setter));
            GC.KeepAlive(this);
        }
         
        unsafe protected void SetCollection(Action<TreeItemReferenceCollection> setter, global::IMillToolAssemblyTreeItemReferenceCollection* collection)
        {
            // The setter receives a new collection wrapper on each call; the setter's own logic
            // decides what happens to the collection it replaces.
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
                // Nested finally blocks keep the order even when a step throws: properties first,
                // then the observer, then the manager handle.
                try
                {
                    this.m_Dispose();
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

        private void m_Dispose()
        {
            // Called with null, the combined delegate clears every registered command at once. The
            // field is then cleared, so a second teardown skips this step.
            Action<ICommand> commandDestroyer = this.m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                commandDestroyer(null);
                this.m_CommandDestroyer = null;
            }
            foreach (Delegate destroyer in this.m_PropertyDestroyers)
            {
                // DynamicInvoke with one null argument fits every stored setter, whatever its
                // parameter type. Any destroyer that registered another one here would change the
                // list mid-enumeration, and the foreach would throw.
                destroyer.DynamicInvoke(new object[] { null });
            }
            // The manager handle is reset after the properties have been nulled, while its block
            // is still allocated; Dispose frees that block afterwards.
            this.m_spNativeModel.reset();
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
            }
        }
        #endregion
    }
}
