namespace ManagedUI.Interop
{
    using Cnc.Tool.Applets.Observable;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows;

    /// <summary>
    /// This class is the .NET managed wrapper class for the DesignerDimension class.
    /// It is also the base class of all userdefined DesignerDimension subclasses.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public partial class DesignerDimensionModelBase : IViewModelBase, IDisposable
    {
        // Fields containing the names of static interop properties.
        public static string IsInvalidPropertyName;

        /// <summary>
        /// Static names shared by all instances; they are not readonly, so any code can overwrite
        /// them.
        /// </summary>
        public static string ErrorSeverity;

        public static string WarningSeverity;

        public static string InformationSeverity;

        // Fields

        private PropertyChangedEventHandler pPropertyChanged;

        /// <summary>
        /// Owning handle to the native dimension; readonly so it cannot be swapped after
        /// construction, and disposed last in Dispose.
        /// </summary>
        protected readonly global::DesignerDimensionHandle m_spNativeModel;

        protected unsafe global::IObservableModelProxy* m_pModelProxy;

        protected bool m_InPropertyDestroyer;

        /// <summary>
        /// Native observer for model changes; disposed before the model handle so it stops
        /// reporting before the model goes away.
        /// </summary>
        private readonly global::SnapshotHandle m_spModelObserver;

        private bool m_IsDisposed;

        /// <summary>
        /// Multicast list of destroyer actions; RegisterPropertyDestroyer keeps each one in it at
        /// most once.
        /// </summary>
        private Action m_PropertyDestroyer;

        /// <summary>
        /// Occurs when a scalar property of this instance changes its value.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so adds and removes on different threads do not
            // lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                pPropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(pPropertyChanged, value);
                GC.KeepAlive(this);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                pPropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(pPropertyChanged, value);
                GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
        {
            // Copying the delegate to a local keeps the null test and the call on the same list
            // even if a handler is removed concurrently.
            PropertyChangedEventHandler h = this.pPropertyChanged;

            if (h != null)
                h.Invoke(value0, value1);
        }

        /// <summary>
        /// Call this method to raise the PropertyChanged event explicitly.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gets whether this instance contains validation errors.
        /// </summary>
        public unsafe virtual bool HasErrors
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
        }

        /// <summary>
        /// Handler list for validation changes, built with the same combine and lock pattern as
        /// PropertyChanged.
        /// </summary>
        private EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> m_ErrorsChanged;

        public virtual event EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ErrorsChanged = (EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChanged, value);
                GC.KeepAlive(this);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ErrorsChanged = (EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChanged, value);
                GC.KeepAlive(this);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_ErrorsChanged(object value0, global::System.ComponentModel.DataErrorsChangedEventArgs value1)
        {
            // Local copy for the same reason as in raise_PropertyChanged.
            var h = this.m_ErrorsChanged;
            if (h != null)
                h(value0, value1);
        }

        /// <summary>
        /// Call to raise the ErrorsChanged event.
        /// </summary>
        /// <param name="propertyName"></param>
        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new global::System.ComponentModel.DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gets whether this instance contains validation errors.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public unsafe bool IsInvalid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
        }

        /// <summary>
        /// Gets the native RawNativeModel property value.
        /// </summary>
        [Browsable(false)]
        public unsafe IDesignerDimension* RawNativeModel
        {
            get
            {
                IDesignerDimension* pValue;
                // The pointer comes from the handle and is not owned by the caller; it is only
                // meaningful while this instance is not disposed.
                pValue = m_spNativeModel.GetDimension();
                // Keeps this wrapper, and so its handle, alive until the native pointer has been
                // read.
                GC.KeepAlive(this);
                return pValue;
            }
        }

        /// <summary>
        /// Holds the native dimension and observes it: each change of a host value is raised
        /// under its name.
        /// </summary>
        protected unsafe DesignerDimensionModelBase(global::Cnc.Tool.Applets.Observable.IDesignerDimension* model)
        {
            m_spNativeModel = new global::DesignerDimensionHandle(model);
            m_spModelObserver = new global::SnapshotHandle(global::Module1.Observe<global::System.IntPtr>(model, RaisePropertyChanged));
            m_pModelProxy = (global::IObservableModelProxy*)model;
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native dimension.
        /// </summary>
        private void OnRawNativeModelDestroying()
        {
            Action propertyDestroyer = m_PropertyDestroyer;
            m_PropertyDestroyer = null;
            propertyDestroyer?.Invoke();
            m_spNativeModel.reset();
            m_IsDisposed = true;
        }

        /// <summary>
        /// Registers a 'property destroyer' action.
        /// </summary>
        /// <param name="destroyer">The action that will be invoked to destroy a property value object.</param>
        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            // Registration skips a destroyer already in the list; for example registering the same
            // action twice leaves one entry, so it runs once.
            if(m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
            {
                m_PropertyDestroyer += destroyer;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Override in derived classes to release native resources, or perform additional disposal.
        /// Invoked from Dispose.
        /// </summary>
        /// <param name="disposing">
        /// True if invoked from explicit call to Dispose or an implicite call from
        /// C# 'using' pattern or VB.NET 'Using' statement.
        /// </param>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if(disposing)
            {
                // Nested try/finally blocks ensure that if the destroying callback or observer
                // disposal throws, the later native releases still run.
                try
                {
                    OnRawNativeModelDestroying();
                }
                finally
                {
                    try
                    {
                        m_spModelObserver.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            // The native model is released last, after the observer that watches
                            // it.
                            m_spNativeModel.Dispose();
                        }
                        finally
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Implementation of the dispose pattern for sealed classes.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // No finalization is needed once explicit disposal has run.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
