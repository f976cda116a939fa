/*
 * Backs a view model over a native insert-and-definition model: it holds the native model and
 * observer references and raises the property-change and data-error notifications that data
 * binding listens for. Derived code registers one setter per owned child property or command. On
 * disposal, each command setter and each property setter is called with null so the owning
 * properties can drop their children. The native model reference is then reset, and the observer
 * and model references are disposed. RawNativeModel exposes the raw native pointer, and the
 * Initialize helpers wrap native collection pointers in new child view models.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Input;

namespace ManagedUI.Interop
{
  [TypeConverter(typeof (ExpandableObjectConverter))]
  public partial class InsertAndDefinitionViewModelBase : INotifyPropertyChanged, System.ComponentModel.INotifyDataErrorInfo, System.IDisposable
	{
    private PropertyChangedEventHandler m_PropertyChanged;
    private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
		/// <summary>
		/// Native model handle shared with derived classes; ReleaseManagedResources resets it
		/// before Dispose(bool) disposes it.
		/// </summary>
		protected readonly global::NativeModelReference m_spNativeModel;
		private readonly global::NativeModelObserverReference m_spModelObserverImpl;
		private bool m_IsDisposed;
    /// <summary>
    /// Multicast delegate built up by RegisterCommandDestroyer; invoking it once calls every
    /// registered command setter in registration order.
    /// </summary>
    private Action<ICommand> m_CommandDestroyer;
    /// <summary>
    /// Setters with differing parameter types are stored as plain Delegate, so they can only be
    /// invoked through DynamicInvoke.
    /// </summary>
    private readonly List<Delegate> m_PropertyDestroyers;
    /// <summary>
    /// Runs the registered setters with null, then resets the native model; Dispose(true) calls
    /// this before either native reference is disposed.
    /// </summary>
    private void ReleaseManagedResources()
    {
      Action<ICommand> action = this.m_CommandDestroyer;
      if (action != null)
      {
        // A null argument clears every registered command at once; the field is then cleared so a
        // later call doesn't invoke those setters again.
        action((ICommand) null);
        this.m_CommandDestroyer = (Action<ICommand>) null;
      }
      foreach (Delegate destroyer in this.m_PropertyDestroyers)
      {
        // DynamicInvoke binds the single null argument to whatever parameter the setter has; for
        // example, an Action<EditableIntViewModel> receives a null EditableIntViewModel.
        destroyer.DynamicInvoke(new object[1]
        {
          (object) null
        });
      }
      // Runs only after every command and property setter has been called.
      this.m_spNativeModel.reset();
      if (this.m_IsDisposed)
        return;
      this.m_IsDisposed = true;
    }

    public virtual event PropertyChangedEventHandler PropertyChanged
    {
            // Synchronized locks on the instance, so a concurrent add and remove can't lose a
            // subscription between the read and the write of the delegate field.
            [MethodImpl(MethodImplOptions.Synchronized)] add
            {
                this.m_PropertyChanged = (PropertyChangedEventHandler)global::System.Delegate.Combine((global::System.Delegate)this.m_PropertyChanged, (global::System.Delegate)value);
                // Keeps this instance reachable until the accessor finishes.
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)] remove
            {
                this.m_PropertyChanged = (PropertyChangedEventHandler)global::System.Delegate.Remove((global::System.Delegate)this.m_PropertyChanged, (global::System.Delegate)value);
                GC.KeepAlive(this);
            }
    }

    [SpecialName]
    protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
    {
      // Copying to a local first means a handler removed on another thread after the null check
      // can't make the call hit null.
      PropertyChangedEventHandler propertyChangedEventHandler = this.m_PropertyChanged;
      if (propertyChangedEventHandler == null)
        return;
      propertyChangedEventHandler(value0, value1);
    }

    /// <summary>
    /// Raises PropertyChanged with this instance as sender; the name is passed through as given,
    /// including null.
    /// </summary>
    public virtual void RaisePropertyChanged(string propertyName)
    {
      this.raise_PropertyChanged((object) this, new PropertyChangedEventArgs(propertyName));
    }

    public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
    {
            [MethodImpl(MethodImplOptions.Synchronized)] add
            {
                this.m_ErrorsChanged = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)global::System.Delegate.Combine((global::System.Delegate)this.m_ErrorsChanged, (global::System.Delegate)value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)] remove
            {
                this.m_ErrorsChanged = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)global::System.Delegate.Remove((global::System.Delegate)this.m_ErrorsChanged, (global::System.Delegate)value);
                GC.KeepAlive(this);
            }
    }

    [SpecialName]
    protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
    {
      EventHandler<DataErrorsChangedEventArgs> dataErrorsChangedEventHandler = this.m_ErrorsChanged;
      dataErrorsChangedEventHandler?.Invoke(value0, value1);
    }

    public unsafe IInsertAndDefinitionModal* RawNativeModel
    {
      get
      {
        // Reads the pointer held by the native model reference; the KeepAlive below keeps this
        // view model, and so its reference, reachable until the read is done.
        IInsertAndDefinitionModal* nativePointer = this.m_spNativeModel.GetNativeModel();
        GC.KeepAlive(this);
        return nativePointer;
      }
    }

    /// <summary>
    /// Each typed Register*Destroyer overload adds its setter to the same list, so the registration
    /// order is the order in which ReleaseManagedResources calls them.
    /// </summary>
    protected void RegisterEditableDoubleDestroyer(Action<EditableDoubleViewModel> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    protected void RegisterEditableIntDestroyer(Action<EditableIntViewModel> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    protected void RegisterEditableBoolDestroyer(Action<EditableBoolViewModel> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    protected void RegisterEditableStringDestroyer(Action<EditableStringViewModel> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    protected void RegisterCatalogItemCollectionDestroyer(Action<CatalogItemReferenceCollectionViewModel> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    protected void RegisterToolCoolantCollectionDestroyer(Action<ToolCoolantReferenceCollectionViewModel> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    protected void RegisterDesignerParametersDestroyer(Action<PelroLin.Interop.DesignerParametersViewModel> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    protected void RegisterCommonThreadingParametersDestroyer(Action<PelroLin.Interop.CommonThreadingParametersViewModel> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    protected void RegisterToolSetupDestroyer(Action<PelroLin.Interop.ToolSetupViewModel> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    protected void RegisterToolAssemblyMatingDestroyer(Action<PelroLin.Interop.ToolAssemblyMatingViewModel> setter)
    {
      this.m_PropertyDestroyers.Add((Delegate) setter);
      GC.KeepAlive(this);
    }

    protected void RegisterCommandDestroyer(Action<ICommand> setter)
    {
      // Delegate.Combine with a null first argument returns setter itself, so the first
      // registration needs no special case.
      this.m_CommandDestroyer = (Action<ICommand>) global::System.Delegate.Combine((global::System.Delegate)this.m_CommandDestroyer, (global::System.Delegate)setter);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Only the disposing path does any work; with false, nothing is released here.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        try
        {
          // The nested finally blocks run the observer disposal even if a setter throws, and the
          // model disposal even if the observer disposal throws.
          this.ReleaseManagedResources();
        }
        finally
        {
          try
          {
            ((System.IDisposable) this.m_spModelObserverImpl).Dispose();
          }
          finally
          {
            ((System.IDisposable) this.m_spNativeModel).Dispose();
          }
        }
      }
    }

    /// <summary>
    /// Releases everything through Dispose(true) and stops the runtime from finalizing the object
    /// afterwards.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Raises ErrorsChanged for one property, with this instance as sender.
    /// </summary>
    public void RaiseErrorsChanged(string propertyName)
    {
      this.raise_ErrorsChanged((object) this, new DataErrorsChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Wraps the native collection pointer in a new CatalogItemReferenceCollectionViewModel and
    /// hands it to the setter; the pointer is cast to NativeHandleG* for that constructor.
    /// </summary>
    protected unsafe void InitializeCatalogItemCollection(Action<CatalogItemReferenceCollectionViewModel> setter, ICatalogItemReferenceCollection* collection)
    {
      setter(new CatalogItemReferenceCollectionViewModel((global::NativeHandleG*) collection));
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Same as InitializeCatalogItemCollection, but for tool coolant collections, with a
    /// NativeHandleN* cast.
    /// </summary>
    protected unsafe void InitializeToolCoolantCollection(Action<ToolCoolantReferenceCollectionViewModel> setter, IToolCoolantReferenceCollection* collection)
    {
      setter(new ToolCoolantReferenceCollectionViewModel((global::NativeHandleN*) collection));
      GC.KeepAlive(this);
    }
  }
}
