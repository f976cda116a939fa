namespace ManagedUI.Interop
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    using Cnc.Tool.Applets.MillHolderDesigner.Observable;

    /// <summary>
    ///     Provides the base functionality of MVVM for an editable unit system - notifies observers of changes to properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class EditableUnitSystemViewModel3 : IViewModelBase, IDisposable
    {

        #region NATIVE / FIELDS

        /// <summary>
        ///     The name of the <see cref="IsInvalid"/> read only.
        /// </summary>
        public static string IsInvalidPropertyName;

        /// <summary>
        /// The 'Error/Critical' severity category.
        /// </summary>
        public static string ErrorSeverity;

        /// <summary>
        /// The 'Warning' severity category.
        /// </summary>
        public static string WarningSeverity;

        /// <summary>
        /// The 'Information' severity category.
        /// </summary>
        public static string InformationSeverity;

        /// <summary>
        ///     Event is raised when properties of the unit system have changed.
        /// </summary>
        private PropertyChangedEventHandler m_PropertyChanged;

        /// <summary>
        ///     Event is raised when properties of the unit system have errors.
        /// </summary>
        private System.EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

        // Aggregate (protected) fields ======================================

        /// <summary>
        ///     Native model.
        /// </summary>
        protected readonly NativeUnitSystemHandle m_spNativeModel;

        /// <summary>
        ///     Pointer to ObservableModelProxy instance.
        /// </summary>
        protected unsafe global::IObservableModelProxy* m_pModelProxy;

        /// <summary>
        ///     Flags if a property value is assigned during destruction.
        /// </summary>
        protected bool m_InPropertyDestroyer;

        // Native non-aggregate (managed) object holder fields =================

        /// <summary>
        ///     Holder for m_spModelObserver.
        /// </summary>
        private readonly NativeUnitSystemObserverHandle m_spModelObserver;

        // Non-aggregate (private) fields ======================================

        /// <summary>
        ///     Flags whether the instance has been disposed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Disposal not required - Disposable object is not IDisposable type")]
        private bool m_IsDisposed;

        /// <summary>
        ///     Delegate to call property destroyer methods.
        /// </summary>
        private Action m_PropertyDestroyer;

        #endregion // NATIVE / FIELDS

        /// <summary>
        ///     Holds the native unit system and observes it: each change of a host value is raised
        ///     under its name.
        /// </summary>
        protected unsafe EditableUnitSystemViewModel3(IDesigner.IEditableUnitSystem* model) {
            this.m_spNativeModel = new NativeUnitSystemHandle(model);
            this.m_spModelObserver = new NativeUnitSystemObserverHandle(Module1.Observe<IntPtr>(model, this.RaisePropertyChanged));
            this.m_pModelProxy = (global::IObservableModelProxy*)model;
            this.InitializeClass();
        }

        /// <summary>Performs class initialization tasks.</summary>
        private void InitializeClass() {
        }

        /// <summary>
        ///     Releases every registered property, then lets go of the native unit system.
        /// </summary>
        private void OnDispose() {
            Action propertyDestroyer = this.m_PropertyDestroyer;
            this.m_PropertyDestroyer = null;
            propertyDestroyer?.Invoke();
            this.m_spNativeModel.reset();
            this.m_IsDisposed = true;
        }

        #region NATIVE / OBSERVABLE EVENTS

        /// <summary>Occurs when a property value changes.</summary>
        public virtual event PropertyChangedEventHandler PropertyChanged {
	        // Synchronized add and remove keep concurrent subscriptions from overwriting one
	        // another.
	        [MethodImpl(MethodImplOptions.Synchronized)]
	        add {
		        // Combine handles a null list, so the first handler becomes the list.
		        this.m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine((Delegate)this.m_PropertyChanged, (Delegate)value);
		        System.GC.KeepAlive(this);
	        }
	        [MethodImpl(MethodImplOptions.Synchronized)]
	        remove {
		        // Removing the last handler leaves the field null, which the raise methods check
		        // for.
		        this.m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove((Delegate)this.m_PropertyChanged, (Delegate)value);
		        System.GC.KeepAlive(this);
	        }
        }

        /// <summary>
        ///     Raises the <see cref="PropertyChanged" /> event.<para>Signature CAN be changed.</para>
        /// </summary>
        [SpecialName]
        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1) {
            // A local copy is used, so a handler removed at the same moment cannot cause a null
            // call.
            PropertyChangedEventHandler handler = this.m_PropertyChanged;
            if(handler != null) {
                handler(value0, value1);
            }
        }

        /// <summary>
        ///     Raises the RaisePropertyChanged event.
        /// </summary>
        /// 
        /// <param name="propertyName"> Name of the property. </param>
        public virtual void RaisePropertyChanged(string propertyName) {
            // Each call allocates new event args for the given name.
            this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Gets a value that indicates whether errors exist within the entire data model</summary>
        /// 
        /// <returns> <b>True</b> if the model has errors; otherwise <b>false</b>. </returns>
        public unsafe virtual bool HasErrors {
	        [return: MarshalAs(UnmanagedType.U1)]
	        get { return NativeHost.Native.Of(this.RawNativeModel).Get<bool>("HasErrors"); }
        }

        /// <summary>Occurs when model data errors change.</summary>
        public virtual event System.EventHandler<DataErrorsChangedEventArgs> ErrorsChanged {
	        [MethodImpl(MethodImplOptions.Synchronized)]
	        add {
		        // Locked on the instance, like PropertyChanged.
		        this.m_ErrorsChanged = (System.EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine((Delegate)this.m_ErrorsChanged, (Delegate)value);
		        System.GC.KeepAlive(this);
	        }
	        [MethodImpl(MethodImplOptions.Synchronized)]
	        remove {
		        this.m_ErrorsChanged = (System.EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove((Delegate)this.m_ErrorsChanged, (Delegate)value);
		        System.GC.KeepAlive(this);
	        }
        }

        /// <summary>
        ///     Raises the <see cref="ErrorsChanged" /> event.<para>Signature CAN be changed.</para>
        /// </summary>
        [SpecialName]
        protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1) {
            // The copy to a local prevents a race between the null check and the invocation.
            System.EventHandler<DataErrorsChangedEventArgs> handler = this.m_ErrorsChanged;
            if(handler != null) {
                handler(value0, value1);
            }
        }

        /// <summary>
        ///     Raises the ErrorsChanged event for the specified error.
        /// </summary>
        /// 
        /// <param name="propertyName"> Name of the property. </param>
        public void RaiseErrorsChanged(string propertyName) {
            this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
        #endregion // NATIVE / OBSERVABLE EVENTS

        #region NATIVE / OBSERVABLE SERVICES

        /// <summary> Gets a value that indicates whether inputs are invalid </summary>
        public unsafe bool IsInvalid {
            // The host's verdict, read on every access.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return NativeHost.Native.Of(this.RawNativeModel).Get<bool>("IsInvalid"); }
        }

        /// <summary> Gets the native editable unit system </summary>
        [Browsable(false)]
        public unsafe IDesigner.IEditableUnitSystem* RawNativeModel {
            get {
                // The pointer is read from the unit system handle on every access. It must not be
                // used after the handle is reset or disposed.
                IDesigner.IEditableUnitSystem* unitSystem = this.m_spNativeModel.GetUnitSystemPointer();
                System.GC.KeepAlive(this);
                return unitSystem;
            }
        }

        /// <summary>
        ///     Registers the action to call when the destroyer is destroying properties.
        /// </summary>
        /// 
        /// <param name="destroyer">    The destroyer.  </param>
        protected void RegisterPropertyDestroyer(Action destroyer) {
            // A destroyer is added only if it is not already in the invocation list, so each one
            // runs at most once.
            if((this.m_PropertyDestroyer == (MulticastDelegate)null) || (Array.LastIndexOf(((MulticastDelegate)this.m_PropertyDestroyer).GetInvocationList(), destroyer) == -1)) {
                this.m_PropertyDestroyer = (Action)Delegate.Combine((Delegate)this.m_PropertyDestroyer, (Delegate)destroyer);
            }
            System.GC.KeepAlive(this);
        }

        #endregion // NATIVE / OBSERVABLE SERVICES

        #region CLEANUP

        /// <summary>
        ///     Releases both managed and unmanaged resources of this object.
        /// </summary>
        ///
        /// <param name="isManual">    False if called from finalizer.    </param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isManual) {
            // Only the manual path releases the handles. On the finalizer path nothing is released
            // here.
            if(isManual != false) {
                try {
                    // Derived cleanup runs first, while both native handles are still alive.
                    this.OnDispose();
                } finally {
                    // The observer goes before the unit system model. The nested finally blocks
                    // still release the model if the observer's dispose throws.
                    try {
                        this.m_spModelObserver.Dispose();
                    } finally {
                        this.m_spNativeModel.Dispose();
                    }
                }
            }
        }

        /// <summary>
        ///     Releases all resources used by this object.
        /// </summary>
        public void Dispose() {
            // Suppressing finalization after the manual dispose keeps the handles from being
            // released twice.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        #endregion // CLEANUP
    }
}
