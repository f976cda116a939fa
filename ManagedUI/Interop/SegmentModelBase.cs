namespace ManagedUI.Interop
{
    using Cnc.Tool.Applets.Observable;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows;

    /// <summary>
    /// This class is the .NET managed wrapper class for the Segment class.
    /// It is also the base class of all userdefined Segment subclasses.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public partial class SegmentModelBase : IViewModelBase, IDisposable
    {
        // Fields containing the names of static interop properties.
        public static string IsInvalidPropertyName;

        /// <summary>
        /// Static names shared by all instances and not readonly.
        /// </summary>
        public static string ErrorSeverity;

        public static string WarningSeverity;

        public static string InformationSeverity;

        // Fields

        private PropertyChangedEventHandler pPropertyChanged;

        /// <summary>
        /// Owning handle to the native segment; disposed after the observer.
        /// </summary>
        protected readonly global::SegmentNativeModel m_spNativeModel;

        protected unsafe global::IObservableModelProxy* m_pModelProxy;

        protected bool m_InPropertyDestroyer;

        /// <summary>
        /// Native observer; it is torn down before the native model so it stops reporting first.
        /// </summary>
        private readonly global::SegmentObserver m_spModelObserver;

        private bool m_IsDisposed;

        private Action m_PropertyDestroyer;

        /// <summary>
        /// Occurs when a scalar property of this instance changes its value.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized accessors lock on this instance while the handler list is changed.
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
            // Local copy so the null check and the call use the same delegate list.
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
            get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
        }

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
            // Same snapshot pattern as raise_PropertyChanged.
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
            get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
        }

        /// <summary>
        /// Gets the native RawNativeModel property value.
        /// </summary>
        [Browsable(false)]
        public unsafe ISegment* RawNativeModel
        {
            get
            {
                ISegment* pValue;
                // The returned pointer belongs to the handle and is only valid until this instance
                // is disposed.
                pValue = m_spNativeModel.GetSegment();
                GC.KeepAlive(this);
                return pValue;
            }
        }

        /// <summary>
        /// Holds the native segment and observes it: each change of a host value is raised under
        /// its name.
        /// </summary>
        protected unsafe SegmentModelBase(ISegment* model)
        {
            m_spNativeModel = new global::SegmentNativeModel(model);
            m_spModelObserver = new global::SegmentObserver(Module1.Observe<IntPtr>(model, RaisePropertyChanged));
            m_pModelProxy = (global::IObservableModelProxy*)model;
        }

        /// <summary>
        /// Releases every registered property, then lets go of the native segment.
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
            // A destroyer already in the invocation list is not added again, so each one runs
            // once.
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
                // Each release sits in a finally so a throwing step does not skip the later ones.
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
            // Explicit disposal already released the native objects, so finalization is
            // suppressed.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
