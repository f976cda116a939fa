/*
 * Wraps a native editable geometry source as a view model. It holds the model through a
 * NativeModelHandle8 and attaches an observer whose callback is RaisePropertyChanged. It offers
 * PropertyChanged and ErrorsChanged with explicit, synchronized accessors. Derived classes
 * register destroyer callbacks for their properties. On disposal these run first in registration
 * order, then the model handle is reset and the observer and model handles are freed.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using static Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner;

namespace ManagedUI.Interop
{
  [TypeConverter (typeof (ExpandableObjectConverter))]
  public partial class ObservableModel : IViewModelBase, IDisposable
  {
    public static string IsInvalidPropertyName;
    public static string ErrorSeverity;
    public static string WarningSeverity;
    public static string InformationSeverity;

    /// <summary>
    /// The accessors below combine into and remove from this field directly.
    /// </summary>
    PropertyChangedEventHandler m_PropertyChanged;
    EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
    /// <summary>
    /// RawNativeModel, and through it every host property read here and in derived classes, goes
    /// through this handle.
    /// </summary>
    protected readonly NativeModelHandle8 m_spNativeModel;
    /// <summary>
    /// Holds the constructor's pointer cast to the proxy type; unlike m_spNativeModel it is not
    /// reset by ReleaseModel.
    /// </summary>
    protected unsafe global::IObservableModelProxy* m_pModelProxy;
    /// <summary>
    /// Set to true by the destroyers in derived classes, which do not clear it.
    /// </summary>
    protected bool m_InPropertyDestroyer;
    readonly NativeObserverHandle m_spModelObserver;
    bool m_IsDisposed;
    /// <summary>
    /// Multicast list of destroyers; RegisterPropertyDestroyer adds each delegate at most once.
    /// </summary>
    Action m_PropertyDestroyer;

    /// <summary>
    /// Holds the native geometry source and observes it: each change of a host value is raised
    /// under its name.
    /// </summary>
    protected unsafe ObservableModel (IEditableGeometrySource* model)
      {
        // The handle is created before the observer, so the model is already held when observation
        // starts.
        m_spNativeModel = new NativeModelHandle8 (model);
        m_spModelObserver = new NativeObserverHandle (Module1.Observe<IntPtr> (model, RaisePropertyChanged));
        m_pModelProxy = (global::IObservableModelProxy*) model;
      }

    /// <summary>
    /// Releases every registered property, then lets go of the native geometry source.
    /// </summary>
    void ReleaseModel ()
      {
        // The delegate is taken and the field nulled before invoking. A second call therefore runs
        // nothing, and a destroyer registered during teardown joins a new list that is not run
        // here.
        Action propertyDestroyer = m_PropertyDestroyer;
        m_PropertyDestroyer = null;
        propertyDestroyer?.Invoke ();
        // Reset follows the destroyers, so their change notifications are raised while the model
        // is still held.
        m_spNativeModel.reset ();
        m_IsDisposed = true;
      }

    #region PropertyChanged

    public virtual event PropertyChangedEventHandler PropertyChanged
      {
        [MethodImpl (MethodImplOptions.Synchronized)]
        add{
          // Add and remove lock this instance. raise_PropertyChanged copies the field into a local
          // without the lock, and delegates are immutable, so a later add or remove does not
          // change that copy.
          m_PropertyChanged = (PropertyChangedEventHandler) Delegate.Combine (m_PropertyChanged, value);
        }
        [MethodImpl (MethodImplOptions.Synchronized)]
        remove{
          m_PropertyChanged = (PropertyChangedEventHandler) Delegate.Remove (m_PropertyChanged, value);
        }
      }
    protected virtual void raise_PropertyChanged (object sender, PropertyChangedEventArgs e)
      {
        PropertyChangedEventHandler handler = m_PropertyChanged;
        if (handler != null){
          handler (sender, e);
        }
      }
    /// <summary>
    /// Receives both host notifications through the observer and the destroyers' own raises.
    /// </summary>
    public virtual void RaisePropertyChanged (string propertyName)
      {
        raise_PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
      }
    #endregion
    #region ErrorsChanged

    public unsafe virtual bool HasErrors
      {
        get{
          // Read from the host on every access.
          return NativeHost.Native.Of (RawNativeModel).Get<bool> ("HasErrors");
        }
      }

    public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
      {
        [MethodImpl (MethodImplOptions.Synchronized)]
        add{
          m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Combine (m_ErrorsChanged, value);
        }
        [MethodImpl (MethodImplOptions.Synchronized)]
        remove{
          m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Remove (m_ErrorsChanged, value);
        }
      }
    protected virtual void raise_ErrorsChanged (object sender, DataErrorsChangedEventArgs e)
      {
        EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChanged;
        if (handler != null){
          handler (sender, e);
        }
      }
    public void RaiseErrorsChanged (string propertyName)
      {
        raise_ErrorsChanged (this, new DataErrorsChangedEventArgs (propertyName));
      }
    #endregion

    public unsafe bool IsInvalid
      {
        get{
          return NativeHost.Native.Of (RawNativeModel).Get<bool> ("IsInvalid");
        }
      }

    [Browsable (false)]
    public unsafe IEditableGeometrySource* RawNativeModel
      {
        get{
          return m_spNativeModel.GetModelPointer ();
        }
      }

    protected void RegisterPropertyDestroyer (Action destroyer)
      {
        // Delegates compare equal by target and method, so a new delegate for the same method on
        // the same instance matches and is not added twice.
        if (m_PropertyDestroyer == null || Array.LastIndexOf (m_PropertyDestroyer.GetInvocationList (), destroyer) == -1){
          m_PropertyDestroyer = (Action) Delegate.Combine (m_PropertyDestroyer, destroyer);
        }
      }

    #region IDisposable Members

    /// <summary>
    /// ReleaseModel runs before either handle is freed, then the observer handle and the model
    /// handle are freed, each in a finally; with disposing false nothing happens.
    /// </summary>
    protected virtual void Dispose (bool disposing)
      {
        if (disposing){
          try{
            ReleaseModel ();
          }finally{
            try{
              m_spModelObserver.Dispose ();
            }finally{
              m_spNativeModel.Dispose ();
            }
          }
        }
      }
    public void Dispose ()
      {
        // Virtual dispatch runs the most derived override, so the full chain down to this class is
        // reached.
        Dispose (true);
        GC.SuppressFinalize (this);
      }
    #endregion
  }
}
