namespace ManagedUI.Interop
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    using Cnc.Tool.Applets.MillHolderDesigner.Observable;
    using Cnc.Tool.Applets.Observable;

    /// <summary>
    ///     Provides the base functionality of MVVM - notifies observers of changes to properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class NativeModelViewModelBase2 : IViewModelBase, IDisposable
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
        ///     Event is raised when properties in the Lathe Center Hole Model have changed.
        /// </summary>
        private PropertyChangedEventHandler m_PropertyChanged;

        /// <summary>
        ///     Event is raised when properties in the Lathe Center Hole Model have errors.
        /// </summary>
        private System.EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

        // Aggregate (protected) fields ======================================

        /// <summary>
        ///     Native model.
        /// </summary>
        protected readonly NativeModelHandle7 m_spNativeModel;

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
        private readonly NativeModelObserverHandle3 m_spModelObserver;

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
        ///     Holds the native designer and observes it: each change of a host value is raised under
        ///     its name.
        /// </summary>
        protected unsafe NativeModelViewModelBase2(IDesigner* model) {
            this.m_spNativeModel = new NativeModelHandle7(model);
            this.m_spModelObserver = new NativeModelObserverHandle3(Module1.Observe<IntPtr>(model, this.RaisePropertyChanged));
            this.m_pModelProxy = (global::IObservableModelProxy*)model;
            this.InitializeClass();
        }

        /// <summary>Performs class initialization tasks.</summary>
        private void InitializeClass() {
        }

        /// <summary>
        ///     Releases every registered property, then lets go of the native designer.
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
	        // Synchronized locks this instance, so concurrent subscriptions cannot lose a handler
	        // through the read-combine-write.
	        [MethodImpl(MethodImplOptions.Synchronized)]
	        add {
		        // Delegate.Combine with null returns the other operand, so the first subscriber
		        // needs no special case.
		        this.m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine((Delegate)this.m_PropertyChanged, (Delegate)value);
		        System.GC.KeepAlive(this);
	        }
	        [MethodImpl(MethodImplOptions.Synchronized)]
	        remove {
		        // Removing a handler that was never added leaves the list unchanged. Removing the
		        // last one leaves null.
		        this.m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove((Delegate)this.m_PropertyChanged, (Delegate)value);
		        System.GC.KeepAlive(this);
	        }
        }

        /// <summary>
        ///     Raises the <see cref="PropertyChanged" /> event.<para>Signature CAN be changed.</para>
        /// </summary>
        [SpecialName]
        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1) {
            // The handler is copied to a local first, so an unsubscribe on another thread cannot
            // null it between the check and the call.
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
            // A new args object is created for each call. A null or empty name follows the usual
            // INotifyPropertyChanged meaning of all properties.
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
		        // Locked on the instance, like PropertyChanged, so add and remove cannot
		        // interleave.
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
            // The local copy guards against a concurrent unsubscribe between the null check and
            // the invocation.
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

        #region NATIVE / OBSERVABLE GET SERVICES

        /// <summary> Gets a value that indicates whether inputs are invalid </summary>
        /// 
        /// <returns>  </returns>
        public unsafe bool IsInvalid {
            // The host's verdict, read on every access.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return NativeHost.Native.Of(this.RawNativeModel).Get<bool>("IsInvalid"); }
        }


        /// <summary> Gets the <see cref="IDesigner"/> RawNativeModel </summary>
        /// 
        /// <returns> The native designer model. </returns>
        [Browsable(false)]
        public unsafe IDesigner* RawNativeModel {
            get {
                // The pointer is read from the handle each time and not cached, so it becomes
                // invalid once the native model handle is reset or disposed.
                IDesigner* model = this.m_spNativeModel.GetModelPointer();
                System.GC.KeepAlive(this);
                return model;
            }
        }
        #endregion // NATIVE / OBSERVABLE GET SERVICES

        /// <summary>
        ///     Registers the action to call when the destroyer is destroying properties.
        /// </summary>
        /// 
        /// <param name="destroyer">    The destroyer.  </param>
        protected void RegisterPropertyDestroyer(Action destroyer) {
            // A destroyer is added only once. If it is already in the invocation list, it is not
            // added again, so it never runs twice per teardown.
            if((this.m_PropertyDestroyer == (MulticastDelegate)null) || (Array.LastIndexOf(((MulticastDelegate)this.m_PropertyDestroyer).GetInvocationList(), destroyer) == -1)) {
                this.m_PropertyDestroyer = (Action)Delegate.Combine((Delegate)this.m_PropertyDestroyer, (Delegate)destroyer);
            }
            System.GC.KeepAlive(this);
        }

        /// <summary> Creates <see cref="SegmentCollection"/> </summary>
        /// 
        /// <param name="field">    The field.  </param>
        /// <param name="collection">    The native segment collection.  </param>
        protected unsafe void SetSegmentCollection(ref SegmentCollection field, ISegmentCollection* collection) {
            // The field is replaced by a new wrapper each time. The previous wrapper is not
            // disposed here.
            field = new SegmentCollection((global::NativeStub50*)collection);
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
            // Only a manual dispose releases anything here. The finalizer path does nothing, and
            // the handles are left to their own finalizers.
            if(isManual != false) {
                {   
                    try {
                        // OnDispose runs first, while the observer and model still exist, so
                        // derived cleanup can still reach native data.
                        this.OnDispose();
                    } finally {
                        // The observer is disposed before the model it observes. The nested
                        // finally blocks make sure the model is released even if the observer's
                        // dispose throws.
                        try {
                            this.m_spModelObserver.Dispose();
                        } finally {
                            this.m_spNativeModel.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Releases all resources used by this object.
        /// </summary>
        public void Dispose() {
            // Finalization is suppressed after the manual dispose, so the finalizer path cannot
            // run afterwards.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }

        #endregion // CLEANUP
    }
}
