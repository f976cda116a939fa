/*
 * Wraps a native tool-coolant reference in a managed view model that the UI can bind to.
 * NativeToolCoolantHandle and NativeObserverHandle2 each own one block obtained from Module1.Block
 * and give it back through Module1.Free. NativeViewModelBase3 holds one of each, forwards the
 * observer's callbacks to PropertyChanged and keeps a combined delegate of property destroyers. On
 * Dispose(true) the base runs those destroyers, resets the model pointer, then disposes the
 * observer and the model handle, in that order. ToolCoolantReferenceViewModel adds a CoolantStates
 * collection built from the host's child of that name, registered for destruction, and a fixed
 * list of Position values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using Cnc.Tool.Applets.MillToolDesigner.Observable;

using NativeLayouts;

public sealed partial class NativeToolCoolantHandle : IDisposable
{
  /// <summary>
  /// Block whose first pointer-sized slot holds the IToolCoolantReference pointer; GetNative and
  /// op_MemberSelection both read it from there.
  /// </summary>
  private unsafe Block16Pub06* pPtr;
  public unsafe IToolCoolantReference* GetNative()
  {
    IToolCoolantReference* result = *(IToolCoolantReference**)this.pPtr;
    // Keeps the handle reachable until the read has finished, so it is not collected while its
    // block is in use.
    GC.KeepAlive(this);
    return result;
  }
  /// <summary>
  /// Same read as GetNative; SpecialName marks it as the member-selection operator.
  /// </summary>
  [SpecialName]
  public unsafe IToolCoolantReference* op_MemberSelection()
  {
    IToolCoolantReference* result = *(IToolCoolantReference**)this.pPtr;
    GC.KeepAlive(this);
    return result;
  }
  public unsafe void reset()
  {
    // Acts on the block in place; the block itself stays allocated until Dispose frees it.
    Module1.ResetToolCoolantPointer(this.pPtr);
    GC.KeepAlive(this);
  }
  /// <summary>
  /// Both branches free the same block with Module1.Free; disposing only picks which of the two
  /// private release methods runs.
  /// </summary>
  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.ReleaseOnDispose();
      return;
    }
    this.ReleaseOnFinalize();
  }
  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Allocates the owned block for p through Module1.Block; pPtr is the only reference to it.
  /// </summary>
  public unsafe NativeToolCoolantHandle(IToolCoolantReference* p) => pPtr = Module1.Block<Block16Pub06>(p);
  private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
  private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}

public sealed partial class NativeObserverHandle2 : IDisposable
{
  /// <summary>
  /// Block for the observer pointer; reset hands it to Module1.ResetObserverPointer and Dispose
  /// frees it.
  /// </summary>
  private unsafe Block16Int088* pPtr;
  public unsafe void reset()
  {
    Module1.ResetObserverPointer(this.pPtr);
    GC.KeepAlive(this);
  }
  [HandleProcessCorruptedStateExceptions]
  protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.ReleaseOnDispose();
      return;
    }
    this.ReleaseOnFinalize();
  }
  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  public unsafe NativeObserverHandle2(void* p) => pPtr = Module1.Block<Block16Int088>(p);
  private unsafe void ReleaseOnDispose() => Module1.Free(ref pPtr);
  private unsafe void ReleaseOnFinalize() => Module1.Free(ref pPtr);
}

namespace ManagedUI.Interop
{
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public partial class NativeViewModelBase3 : IViewModelBase, IDisposable
  {
    #region Events
    #region PropertyChanged
    /// <summary>
    /// Combined by the synchronized add and remove below, which lock this instance for each change.
    /// </summary>
    private PropertyChangedEventHandler m_PropertyChanged;
    public virtual event PropertyChangedEventHandler PropertyChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this.m_PropertyChanged, value); GC.KeepAlive(this); } 
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this.m_PropertyChanged, value); GC.KeepAlive(this); }
    }

    [SpecialName]
    protected virtual void raise_PropertyChanged(
      object value0,
      PropertyChangedEventArgs value1)
    {
      // The field is copied first, so a remove on another thread between the null check and the
      // call cannot leave a null delegate to invoke.
      PropertyChangedEventHandler propertyChanged = this.m_PropertyChanged;
      if (propertyChanged != null)
        propertyChanged(value0, value1);
    }

    public virtual void RaisePropertyChanged(
      string propertyName)
    {
      // The view model is always the sender; this method is also the callback handed to
      // Module1.Observe in the constructor.
      this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion PropertyChanged
    #region ErrorsChanged
    private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
    public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(this.m_ErrorsChanged, value); GC.KeepAlive(this); } 
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(this.m_ErrorsChanged, value); GC.KeepAlive(this); }
    }

    [SpecialName]
    protected virtual void raise_ErrorsChanged(
      object value0,
      DataErrorsChangedEventArgs value1)
    {
      EventHandler<DataErrorsChangedEventArgs> errorsChanged = this.m_ErrorsChanged;
      if (errorsChanged != null)
        errorsChanged(value0, value1);
    }

    #endregion ErrorsChanged
    #endregion Events

    #region IDisposable Members
    #region RawNativeModel
    /// <summary>
    /// Hidden from property grids; the pointer is read again from m_spNativeModel on every get.
    /// </summary>
    [Browsable(false)]
    public unsafe IToolCoolantReference* RawNativeModel
    {
      get { IToolCoolantReference* result = this.m_spNativeModel.GetNative(); GC.KeepAlive(this); return result; }
    }
    #endregion RawNativeModel

    /// <summary>
    /// The nested finally blocks dispose the observer and then the model handle even if a property
    /// destroyer throws. With disposing false nothing is released here.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.ReleaseOnDispose();
        }
        finally
        {
          try
          {
            this.m_spModelObserver.Dispose();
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
    #endregion IDisposable Members

    #region Interop Methods
    public void RaiseErrorsChanged(
      string propertyName)
    {
      this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }
    #endregion Interop Methods

    #region Interop Fields
    public static string IsInvalidPropertyName;
    public static string ErrorSeverity;
    public static string WarningSeverity;
    public static string InformationSeverity;


    /// <summary>
    /// Owns the native model block: reset in ReleaseOnDispose, then freed last in Dispose.
    /// </summary>
    protected readonly NativeToolCoolantHandle m_spNativeModel;
    /// <summary>
    /// The same pointer as passed to the constructor, cast to the proxy interface.
    /// </summary>
    protected unsafe IObservableModelProxy* m_pModelProxy;
    private readonly NativeObserverHandle2 m_spModelObserver;

    #endregion Interop Fields

    #region Implementation
    /// <summary>
    /// Set at the end of ReleaseOnDispose; ToolCoolantReferenceViewModel keeps its own separate
    /// flag of the same name.
    /// </summary>
    private bool m_IsDisposed;


    #endregion Implementation

    #region Construction
    /// <summary>
    /// Holds the native model and observes it: each change of a host value is raised under its name.
    /// </summary>
    protected unsafe NativeViewModelBase3(IToolCoolantReference* model)
    {
      this.m_spNativeModel = new NativeToolCoolantHandle(model);
      // The observer is created after the model handle and disposed before it, so it never
      // outlives the handle.
      this.m_spModelObserver = new NativeObserverHandle2(Module1.Observe<IntPtr>(model, this.RaisePropertyChanged));
      this.m_pModelProxy = (IObservableModelProxy*)model;
    }

    /// <summary>
    /// Releases every registered property, then lets go of the native model.
    /// </summary>
    private void ReleaseOnDispose()
    {
      // The field is cleared before invoking, so each destroyer runs once even if Dispose is
      // called again or a destroyer re-enters it.
      Action propertyDestroyer = this.m_PropertyDestroyer;
      this.m_PropertyDestroyer = null;
      propertyDestroyer?.Invoke();
      // Reset only after the destroyers, so the model pointer is still as constructed while they
      // run.
      this.m_spNativeModel.reset();
      this.m_IsDisposed = true;
    }
    #endregion Construction

    #region Destructor Support
    protected bool m_InPropertyDestroyer;
    private Action m_PropertyDestroyer;
    protected void RegisterPropertyDestroyer(
      Action destroyer)
    {
      // Delegate equality compares target and method, so registering the same method of the same
      // instance twice adds it once; two calls with DestroyCoolantStatesProperty leave one entry.
      // Destroyers run in the order they were registered.
      if (this.m_PropertyDestroyer == null || Array.LastIndexOf(this.m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
        this.m_PropertyDestroyer = (Action)Delegate.Combine(this.m_PropertyDestroyer, destroyer);
      GC.KeepAlive(this);
    }
    #endregion Destructor Support
  }
}
namespace PelroLin.ViewModels
{
  public class ToolCoolantReferenceViewModel : ManagedUI.Interop.NativeViewModelBase3
  {
    #region Construction
    /// <summary>
    /// One coolant row of the host's list: its states are the host's, its positions every Position.
    /// </summary>
    public unsafe ToolCoolantReferenceViewModel(IObservableModelProxy* proxy)
      : base((IToolCoolantReference*)proxy)
    {
      // Wraps the host child named CoolantStates; DestroyCoolantStatesProperty, registered next,
      // disposes it.
      this.m_CoolantStates = new MCCoreBase.ViewModels.Toolpath.CoolantStateReferenceViewModelCollection(NativeHost.Native.Of(proxy).Child("CoolantStates"));
      this.RegisterPropertyDestroyer(this.DestroyCoolantStatesProperty);
      // Enum.GetValues yields Before, With, After in value order 0, 1, 2; the array is built once
      // per instance.
      this.m_Positions = (Position[])Enum.GetValues(typeof(Position));
    }
    #endregion Construction

    #region Destructor
    /// <summary>
    /// Separate from the base class flag of the same name; only CleanupResources sets it.
    /// </summary>
    private bool m_IsDisposed;

    private void CleanupResources()
    {
      if (this.m_IsDisposed)
        return;
      this.m_IsDisposed = true;
    }
    #endregion Destructor

    #region Properties
    #region CoolantStates
    private MCCoreBase.ViewModels.Toolpath.CoolantStateReferenceViewModelCollection m_CoolantStates;
    public MCCoreBase.ViewModels.Toolpath.CoolantStateReferenceViewModelCollection CoolantStates
    {
      get { return this.m_CoolantStates; }
    }
    private void DestroyCoolantStatesProperty()
    {
      // Stays set after this method. The field is cleared before the change is raised, so handlers
      // read null instead of a collection that is about to be disposed.
      this.m_InPropertyDestroyer = true;
      MCCoreBase.ViewModels.Toolpath.CoolantStateReferenceViewModelCollection value = this.m_CoolantStates;
      this.m_CoolantStates = null;
      this.RaisePropertyChanged("CoolantStates");
      if (value != null)
        ((IDisposable)value).Dispose();
      GC.KeepAlive(this);
    }
    #endregion CoolantStates
    #region Positions
    private IEnumerable<ToolCoolantReferenceViewModel.Position> m_Positions;
    public IEnumerable<ToolCoolantReferenceViewModel.Position> Positions
    {
      get { return this.m_Positions; }
    }

    #endregion Positions
    #endregion Properties

    #region IDisposable Members
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          // Returning inside the try still runs the finally, so base.Dispose(true) runs on every
          // call, not only the first.
          if (this.m_IsDisposed)
            return;
          this.CleanupResources();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        // The empty try only places base.Dispose(false) inside a finally block; in the base class
        // that call releases nothing.
        try
        { }
        finally
        {
          base.Dispose(false);
        }
      }
    }
    #endregion IDisposable Members

    /// <summary>
    /// Exposed through Positions as the values 0, 1 and 2, in declared order.
    /// </summary>
    public enum Position : int
    {
      Before,
      With,
      After
    }
  }
}
