/*
 * Wraps a native tool setup model for a data-bound view model. The constructor stores the native
 * pointer in a NativeToolSetupModel holder and registers an observer that calls
 * RaisePropertyChanged with the name of each host value that changes. Derived classes create their
 * property objects and pass a destroyer for each to RegisterPropertyDestroyer, which chains them
 * into one delegate. Dispose(true) runs that chain once and resets the model pointer. It then
 * disposes the observer and the holder in nested finally blocks, so a step that throws does not
 * skip the later ones.
 */
#pragma warning disable 0436, 0108, 0162, 0219, 0628, 1570, 1587, 1591, 1711

namespace ManagedUI.Interop
{
    /// <summary>
    /// Base class for view models that wrap a native model.
    ///</summary>
    [global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
    public partial class ToolSetupModelBase
        : IViewModelBase, global::System.IDisposable
    {
        #region Fields

            public static string IsInvalidPropertyName;
            public static string ErrorSeverity;
            public static string WarningSeverity;
            public static string InformationSeverity;

            /// <summary>
            /// Backing delegate for PropertyChanged; the synchronized accessors change it and
            /// raise_PropertyChanged reads it once.
            /// </summary>
            private global::System.ComponentModel.PropertyChangedEventHandler m_PropertyChanged;
            private global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> m_ErrorsChanged;

            /// <summary>
            /// Holds the native pointer; it is reset after the destroyers run and disposed last,
            /// after the observer.
            /// </summary>
            protected readonly global::NativeToolSetupModel m_spNativeModel;
            /// <summary>
            /// The same address the constructor receives, viewed as the proxy interface for derived
            /// classes.
            /// </summary>
            protected unsafe global::IObservableModelProxy* m_pModelProxy;
            /// <summary>
            /// Each derived destroyer sets this to true before clearing its field; this class only
            /// declares it.
            /// </summary>
            protected bool m_InPropertyDestroyer;

            private readonly global::NativeToolSetupObserver m_spModelObserver;
            private bool m_IsDisposed;
            /// <summary>
            /// Null until the first registration, and null again once ReleaseManagedResources has
            /// taken the chain.
            /// </summary>
            private global::System.Action m_PropertyDestroyer;

        #endregion

        #region Events

            ///<summary>
            ///Occurs when a property value changes.
            ///</summary>
            public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                // Synchronized locks on the instance, so two threads adding handlers at once
                // cannot lose one of the delegate combines; KeepAlive holds the object until the
                // update is done.
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add
                {
                    m_PropertyChanged += value;
                    global::System.GC.KeepAlive(this);
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove
                {
                    m_PropertyChanged -= value;
                    global::System.GC.KeepAlive(this);
                }
            }

            protected virtual void raise_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
            {
                // Copying to a local means a handler removed on another thread after the null
                // check cannot leave a null delegate to call.
                global::System.ComponentModel.PropertyChangedEventHandler handler = m_PropertyChanged;
                if (handler != null)
                    handler(sender, e);
            }

            ///<summary>
            ///Raises the <see cref="PropertyChanged"/> event for the given property.
            ///</summary>
            public virtual void RaisePropertyChanged(string propertyName)
            {
                raise_PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }

            ///<summary>
            ///Occurs when the validation errors of a property change.
            ///</summary>
            public virtual event global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChanged
            {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add
                {
                    m_ErrorsChanged += value;
                    global::System.GC.KeepAlive(this);
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove
                {
                    m_ErrorsChanged -= value;
                    global::System.GC.KeepAlive(this);
                }
            }

            protected virtual void raise_ErrorsChanged(object sender, global::System.ComponentModel.DataErrorsChangedEventArgs e)
            {
                global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> handler = m_ErrorsChanged;
                if (handler != null)
                    handler(sender, e);
            }

            ///<summary>
            ///Raises the <see cref="ErrorsChanged"/> event for the given property.
            ///</summary>
            public void RaiseErrorsChanged(string propertyName)
            {
                raise_ErrorsChanged(this, new global::System.ComponentModel.DataErrorsChangedEventArgs(propertyName));
            }

        #endregion

        #region Properties

            ///<summary>
            ///Gets the wrapped native model.
            ///</summary>
            [global::System.ComponentModel.Browsable(false)]
            public unsafe global::IToolSetup* RawNativeModel
            {
                get
                {
                    // Read through the holder on each access rather than cached, so a reset of the
                    // holder shows on the next read.
                    global::IToolSetup* nativeModel = m_spNativeModel.GetToolSetup();
                    global::System.GC.KeepAlive(this);
                    return nativeModel;
                }
            }

        #endregion

        #region Construction/Destruction

            /// <summary>
            /// Holds the native model and observes it: each change of a host value is raised under
            /// its name.
            /// </summary>
            protected unsafe ToolSetupModelBase(global::IToolSetup* model)
            {
                // Passing RaisePropertyChanged as the callback routes host notifications to
                // PropertyChanged; the observer holder keeps that registration for the object's
                // life.
                m_spNativeModel = new global::NativeToolSetupModel(model);
                m_spModelObserver = new global::NativeToolSetupObserver(global::Module1.Observe<global::System.IntPtr>(model, RaisePropertyChanged));
                m_pModelProxy = (global::IObservableModelProxy*)model;
            }

            /// <summary>
            /// Releases every registered property, then lets go of the native model.
            /// </summary>
            private void ReleaseManagedResources()
            {
                // Taking the chain and nulling the field before invoking it means a second release
                // has nothing left to run.
                global::System.Action propertyDestroyer = m_PropertyDestroyer;
                m_PropertyDestroyer = null;
                propertyDestroyer?.Invoke();
                // Reset only after the destroyers, so they can still reach the native model while
                // releasing their properties.
                m_spNativeModel.reset();
                m_IsDisposed = true;
            }

            ///<summary>
            ///Registers a method that releases a property when the view model is destroyed.
            ///</summary>
            protected void RegisterPropertyDestroyer(global::System.Action destroyer)
            {
                // A destroyer already in the chain is skipped. Delegates compare equal by target
                // and method, so registering DestroyFeedRateProperty twice on one instance leaves
                // one call.
                if (m_PropertyDestroyer == null
                    || global::System.Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
                {
                    m_PropertyDestroyer += destroyer;
                }
                global::System.GC.KeepAlive(this);
            }

            /// <summary>
            /// Releases references to any native resources.
            /// </summary>
            [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                // With false, nothing is released here.
                if (disposing)
                {
                    try
                    {
                        ReleaseManagedResources();
                    }
                    finally
                    {
                        // The observer goes before the holder, and each sits in its own finally so
                        // neither is skipped when an earlier step throws.
                        try
                        {
                            ((global::System.IDisposable)m_spModelObserver).Dispose();
                        }
                        finally
                        {
                            ((global::System.IDisposable)m_spNativeModel).Dispose();
                        }
                    }
                }
            }

            /// <summary>
            /// Releases all resources held by this view model.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                // Disposal has already run, so the runtime need not finalize the object.
                global::System.GC.SuppressFinalize(this);
                global::System.GC.KeepAlive(this);
            }

        #endregion
    }
}
