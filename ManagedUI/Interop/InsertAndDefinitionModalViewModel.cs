/*
 * Wraps a native insert-and-definition modal, and its editable up direction, in managed view
 * models that a data-bound UI can observe. Sealed handle classes each own a block made by
 * Module1.Block around one native pointer, and Module1.Free releases it on dispose. Observer
 * handles hold the registration that routes each host value change into RaisePropertyChanged. View
 * models read host values by name through NativeHost.Native.Of and tear down in a fixed order:
 * registered property destroyers, then reset of the model handle, then the observer handle, then
 * the model handle. EditableUpDirectionViewModel2 adds host commands and two value lists, fed by
 * collection observers through abstract add and remove hooks.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using ManagedUI.Interop;
using PelroLin.ViewModels;

public sealed partial class NativeModelHandle : IDisposable
{
   #region Pointer
   /// <summary>
   /// Owned block made by Module1.Block from the constructor's pointer; its first pointer-sized
   /// slot holds the model pointer that GetPointer and op_MemberSelection read.
   /// </summary>
   private unsafe NativeLayouts.ModelSharedPtr* pPtr;
   public unsafe IInsertAndDefinitionModal* GetPointer()
   {
      // A single dereference of the block's first slot yields the model pointer; the block itself
      // is never handed out.
      IInsertAndDefinitionModal* result = *(IInsertAndDefinitionModal**)pPtr;
      // Keeps the handle reachable until the read is done, so the object cannot be collected while
      // its raw field is still in use within this call.
      GC.KeepAlive( this );
      return result;
   }
   #endregion

   #region Functions
   /// <summary>
   /// Returns the same pointer as GetPointer, by the same read of the block's first slot.
   /// </summary>
   [SpecialName]
   public unsafe IInsertAndDefinitionModal* op_MemberSelection()
   {
      IInsertAndDefinitionModal* result = *(IInsertAndDefinitionModal**)pPtr;
      GC.KeepAlive( this );
      return result;
   }

   public unsafe void reset()
   {
      // Hands the block to Module1.ReleaseInsertAndDefinitionModalPtr without changing pPtr, so a
      // later Dispose still passes the same block to Module1.Free; the view model calls reset in
      // OnDisposing and Dispose after it.
      Module1.ReleaseInsertAndDefinitionModalPtr( pPtr );
      GC.KeepAlive( this );
   }
   #endregion

   #region Disponent
   [HandleProcessCorruptedStateExceptions]
   protected void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
   {
      // Both branches end in Module1.Free(ref pPtr); the flag only selects which private wrapper
      // calls it, and passing by ref lets Free update the field.
      if( disposing )
      {
         DisposeHandle();
      }
      else
      {
         FinalizeHandle();
      }
   }

   public void Dispose()
   {
      Dispose( true );
      // The block has just been released, so the runtime is told to skip finalization for this
      // object.
      GC.SuppressFinalize( this );
      GC.KeepAlive( this );
   }
   #endregion
   /// <summary>
   /// The raw pointer is passed to Module1.Block, and the returned block becomes the field that
   /// every other member reads or frees.
   /// </summary>
   public unsafe NativeModelHandle(IInsertAndDefinitionModal* p) => pPtr = Module1.Block<NativeLayouts.ModelSharedPtr>(p);
   private unsafe void DisposeHandle() => Module1.Free(ref pPtr);
   private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
public sealed partial class ModelObserverHandle3 : IDisposable
{
   #region Pointer
   /// <summary>
   /// Block wrapping the registration pointer that Module1.Observe returns; unlike the model
   /// handle, no member exposes its contents.
   /// </summary>
   private unsafe NativeLayouts.Block16Int068* pPtr;
   #endregion

   #region Functions
   public unsafe void reset()
   {
      // Releases the registration through Module1.ReleaseModelObserverPtr; pPtr keeps its value
      // for the Dispose that follows.
      Module1.ReleaseModelObserverPtr( pPtr );
      GC.KeepAlive( this );
   }
   #endregion

   #region Disponent
   [HandleProcessCorruptedStateExceptions]
   protected void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
   {
      // As in NativeModelHandle, either branch ends in Module1.Free on the same field.
      if( disposing )
      {
         DisposeHandle();
      }
      else
      {
         FinalizeHandle();
      }
   }

   public void Dispose()
   {
      Dispose( true );
      GC.SuppressFinalize( this );
      GC.KeepAlive( this );
   }
   #endregion
   /// <summary>
   /// Takes the untyped result of Module1.Observe, as created in the view model constructor.
   /// </summary>
   public unsafe ModelObserverHandle3(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int068>(p);
   private unsafe void DisposeHandle() => Module1.Free(ref pPtr);
   private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
namespace ManagedUI.Interop
{
   [TypeConverter( typeof( ExpandableObjectConverter ) )]
   public partial class NativeInsertAndDefinitionModalViewModel : IViewModelBase, INotifyDataErrorInfo, IDisposable
   {
      #region Static fields

      public static string IsInvalidPropertyName;
      public static string ErrorSeverity;
      public static string WarningSeverity;
      public static string InformationSeverity;

      #endregion

      #region Private fields

      /// <summary>
      /// Backing delegate for PropertyChanged; the accessors below combine handlers into it under a
      /// lock.
      /// </summary>
      private PropertyChangedEventHandler m_PropertyChanged;
      private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
      /// <summary>
      /// Owns the native model block; readonly fixes the handle reference, while reset and Dispose
      /// release what it holds during teardown.
      /// </summary>
      protected readonly NativeModelHandle m_spNativeModel;
      /// <summary>
      /// The model pointer cast to the proxy interface, at the same address; it is not owned, and
      /// nothing is released through it.
      /// </summary>
      protected unsafe IObservableModelProxy* m_pModelProxy;
      /// <summary>
      /// Set to true by derived destroyer methods as they clear a property.
      /// </summary>
      protected bool m_InPropertyDestroyer;
      private readonly ModelObserverHandle3 m_spModelObserver;
      private bool m_IsDisposed;
      /// <summary>
      /// Multicast list of teardown actions, filled by RegisterPropertyDestroyer and run once by
      /// OnDisposing.
      /// </summary>
      private Action m_PropertyDestroyer;

      #endregion

      #region Events

      public virtual event PropertyChangedEventHandler PropertyChanged
      {
         // Synchronized locks on this instance, so two threads adding handlers at once cannot lose
         // one in the read-modify-write of the delegate field.
         [MethodImpl( MethodImplOptions.Synchronized )]
         add
         {
            m_PropertyChanged += value;
            GC.KeepAlive( this );
         }
         [MethodImpl( MethodImplOptions.Synchronized )]
         remove
         {
            m_PropertyChanged -= value;
            GC.KeepAlive( this );
         }
      }

      [SpecialName]
      protected virtual void raise_PropertyChanged( object sender, PropertyChangedEventArgs e )
      {
         // Copying to a local makes the null test and the call use the same delegate, even if a
         // handler unsubscribes on another thread in between.
         PropertyChangedEventHandler handler = m_PropertyChanged;
         if( handler != null )
         {
            handler( sender, e );
         }
      }

      /// <summary>
      /// This is also the callback handed to Module1.Observe in the constructor, so host value
      /// changes arrive here by name and go out with this object as sender.
      /// </summary>
      public virtual void RaisePropertyChanged( string propertyName )
      {
         raise_PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
      }

      public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
      {
         [MethodImpl( MethodImplOptions.Synchronized )]
         add
         {
            m_ErrorsChanged += value;
            GC.KeepAlive( this );
         }
         [MethodImpl( MethodImplOptions.Synchronized )]
         remove
         {
            m_ErrorsChanged -= value;
            GC.KeepAlive( this );
         }
      }

      [SpecialName]
      protected virtual void raise_ErrorsChanged( object sender, DataErrorsChangedEventArgs e )
      {
         EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChanged;
         if( handler != null )
         {
            handler( sender, e );
         }
      }

      #endregion

      #region Public properties

      [Browsable( false )]
      public unsafe IInsertAndDefinitionModal* RawNativeModel
      {
         get
         {
            // Forwards to the handle's block read; the host value reads below go through this
            // pointer.
            IInsertAndDefinitionModal* nativeModel = m_spNativeModel.GetPointer();
            GC.KeepAlive( this );
            return nativeModel;
         }
      }

      /// <summary>
      /// The host's verdict on the modal's values.
      /// </summary>
      public unsafe bool HasErrors
      {
         // Asked of the host on every read, through Get<bool> with the name HasErrors; nothing is
         // cached here.
         get { return NativeHost.Native.Of( RawNativeModel ).Get<bool>( "HasErrors" ); }
      }

      public System.Collections.IEnumerable GetErrors( string propertyName )
      {
         // Returns an empty array for every name, null included; the error state is exposed only
         // through HasErrors.
         return Array.Empty<object>();
      }

      #endregion

      #region Protected methods

      /// <summary>
      /// Holds the native model and observes it: each change of a host value is raised under its
      /// name.
      /// </summary>
      protected unsafe NativeInsertAndDefinitionModalViewModel( IInsertAndDefinitionModal* model )
      {
         // The handle is created first, so the model block exists before the observer registration
         // is made on the same pointer.
         m_spNativeModel = new NativeModelHandle( model );
         // Module1.Observe receives the raw model and RaisePropertyChanged as its callback;
         // wrapping the result in a handle ties the registration's release to this view model's
         // disposal.
         m_spModelObserver = new ModelObserverHandle3( Module1.Observe<IntPtr>( model, RaisePropertyChanged ) );
         // Same address as the model, kept as the proxy interface type.
         m_pModelProxy = (IObservableModelProxy*)model;
      }

      /// <summary>
      /// Releases every registered property, then lets go of the native model.
      /// </summary>
      private void OnDisposing()
      {
         // The list is taken and the field cleared before invoking, so a re-entrant disposal finds
         // nothing left to run and each destroyer runs at most once.
         Action propertyDestroyer = m_PropertyDestroyer;
         m_PropertyDestroyer = null;
         propertyDestroyer?.Invoke();
         // reset follows the destroyers, so every registered property is cleared before the model
         // pointer is released.
         m_spNativeModel.reset();
         m_IsDisposed = true;
      }

      protected void RegisterPropertyDestroyer( Action destroyer )
      {
         // Delegate equality compares method and target, so the same bound method is added only
         // once: registering A, B, A leaves the invocation list as A, B.
         if( m_PropertyDestroyer == null || Array.LastIndexOf( m_PropertyDestroyer.GetInvocationList(), destroyer ) == -1 )
         {
            m_PropertyDestroyer += destroyer;
         }
         GC.KeepAlive( this );
      }

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
      {
         // With disposing false nothing is released here; the handles' own Dispose(false) paths
         // are not reached from this method.
         if( disposing )
         {
            // The nested finally blocks dispose the observer handle and then the model handle even
            // if a destroyer or reset throws.
            try
            {
               OnDisposing();
            }
            finally
            {
               try
               {
                  m_spModelObserver.Dispose();
               }
               finally
               {
                  m_spNativeModel.Dispose();
               }
            }
         }
      }

      protected unsafe void InitializeCatalogItemReferences( ref CatalogItemReferenceCollection field, ICatalogItemReferenceCollection* collection )
      {
         // Builds the wrapper over the collection pointer cast to NativeStub51* and stores it
         // through ref in the caller's field, replacing any earlier value.
         field = new CatalogItemReferenceCollection( (NativeStub51*)collection );
      }

      protected unsafe void InitializeToolCoolantReferences( ref CoolantViewModel field, IToolCoolantReferenceCollection* collection )
      {
         // Same pattern for coolant references: the pointer is cast to NativeStub79*, and the new
         // CoolantViewModel replaces the caller's field.
         field = new CoolantViewModel( (NativeStub79*)collection );
      }
      #endregion

      #region Public methods

      public void Dispose()
      {
         Dispose( true );
         // Teardown already ran in Dispose(true), so finalization is suppressed.
         GC.SuppressFinalize( this );
         GC.KeepAlive( this );
      }

      public void RaiseErrorsChanged( string propertyName )
      {
         // Raises ErrorsChanged for the given name with this object as sender; a null name is
         // passed through as given.
         raise_ErrorsChanged( this, new DataErrorsChangedEventArgs( propertyName ) );
      }

      #endregion
   }
}
public sealed partial class EditableUpDirectionHandle : IDisposable
{
   #region Pointer
   /// <summary>
   /// Mirrors NativeModelHandle for the up-direction interface: a block from Module1.Block whose
   /// first slot holds the pointer.
   /// </summary>
   private unsafe NativeLayouts.EditableUpDirectionSharedPtr* pPtr;
   public unsafe IInsertAndDefinitionModal.IEditableUpDirection* GetPointer()
   {
      IInsertAndDefinitionModal.IEditableUpDirection* result = *(IInsertAndDefinitionModal.IEditableUpDirection**)pPtr;
      GC.KeepAlive( this );
      return result;
   }
   #endregion

   #region Functions
   [SpecialName]
   public unsafe IInsertAndDefinitionModal.IEditableUpDirection* op_MemberSelection()
   {
      IInsertAndDefinitionModal.IEditableUpDirection* result = *(IInsertAndDefinitionModal.IEditableUpDirection**)pPtr;
      GC.KeepAlive( this );
      return result;
   }

   public unsafe void reset()
   {
      // Releases through Module1.ReleaseEditableUpDirectionPtr; pPtr stays set, so the later
      // Dispose still frees the block.
      Module1.ReleaseEditableUpDirectionPtr( pPtr );
      GC.KeepAlive( this );
   }
   #endregion

   #region Disponent
   [HandleProcessCorruptedStateExceptions]
   protected void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
   {
      if( disposing )
      {
         DisposeHandle();
      }
      else
      {
         FinalizeHandle();
      }
   }

   public void Dispose()
   {
      Dispose( true );
      GC.SuppressFinalize( this );
      GC.KeepAlive( this );
   }
   #endregion
   public unsafe EditableUpDirectionHandle(IInsertAndDefinitionModal.IEditableUpDirection* p) => pPtr = Module1.Block<NativeLayouts.EditableUpDirectionSharedPtr>(p);
   private unsafe void DisposeHandle() => Module1.Free(ref pPtr);
   private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
public sealed partial class EditableUpDirectionObserverHandle : IDisposable
{
   #region Pointer
   /// <summary>
   /// Registration block for the up-direction observer created in
   /// NativeEditableUpDirectionViewModel; no accessor reads it.
   /// </summary>
   private unsafe NativeLayouts.Block16Int067* pPtr;
   #endregion

   #region Functions
   public unsafe void reset()
   {
      // Releases through Module1.ReleaseEditableUpDirectionObserverPtr, before Dispose frees the
      // block itself.
      Module1.ReleaseEditableUpDirectionObserverPtr( pPtr );
      GC.KeepAlive( this );
   }
   #endregion

   #region Disponent
   [HandleProcessCorruptedStateExceptions]
   protected void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
   {
      if( disposing )
      {
         DisposeHandle();
      }
      else
      {
         FinalizeHandle();
      }
   }

   public void Dispose()
   {
      Dispose( true );
      GC.SuppressFinalize( this );
      GC.KeepAlive( this );
   }
   #endregion
   public unsafe EditableUpDirectionObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int067>(p);
   private unsafe void DisposeHandle() => Module1.Free(ref pPtr);
   private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
namespace ManagedUI.Interop
{
   [TypeConverter( typeof( ExpandableObjectConverter ) )]
   public partial class NativeEditableUpDirectionViewModel : IViewModelBase, IDisposable
   {
      #region Static fields

      public static string IsInvalidPropertyName;
      public static string ErrorSeverity;
      public static string WarningSeverity;
      public static string InformationSeverity;

      #endregion

      #region Private fields

      private PropertyChangedEventHandler m_PropertyChanged;
      private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;
      /// <summary>
      /// Owns the up-direction block; it is reset in OnDisposing and disposed last in Dispose.
      /// </summary>
      protected readonly EditableUpDirectionHandle m_spNativeModel;
      protected unsafe IObservableModelProxy* m_pModelProxy;
      protected bool m_InPropertyDestroyer;
      private readonly EditableUpDirectionObserverHandle m_spModelObserver;
      private bool m_IsDisposed;
      private Action m_PropertyDestroyer;

      #endregion

      #region Events

      public virtual event PropertyChangedEventHandler PropertyChanged
      {
         [MethodImpl( MethodImplOptions.Synchronized )]
         add
         {
            m_PropertyChanged += value;
            GC.KeepAlive( this );
         }
         [MethodImpl( MethodImplOptions.Synchronized )]
         remove
         {
            m_PropertyChanged -= value;
            GC.KeepAlive( this );
         }
      }

      [SpecialName]
      protected virtual void raise_PropertyChanged( object sender, PropertyChangedEventArgs e )
      {
         PropertyChangedEventHandler handler = m_PropertyChanged;
         if( handler != null )
         {
            handler( sender, e );
         }
      }

      public virtual void RaisePropertyChanged( string propertyName )
      {
         raise_PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
      }

      /// <summary>
      /// Virtual here, unlike the modal's HasErrors; it is read from the host under the name
      /// HasErrors on every access.
      /// </summary>
      public unsafe virtual bool HasErrors
      {
         get { return NativeHost.Native.Of( RawNativeModel ).Get<bool>( "HasErrors" ); }
      }

      public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
      {
         [MethodImpl( MethodImplOptions.Synchronized )]
         add
         {
            m_ErrorsChanged += value;
            GC.KeepAlive( this );
         }
         [MethodImpl( MethodImplOptions.Synchronized )]
         remove
         {
            m_ErrorsChanged -= value;
            GC.KeepAlive( this );
         }
      }

      [SpecialName]
      protected virtual void raise_ErrorsChanged( object sender, DataErrorsChangedEventArgs e )
      {
         EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChanged;
         if( handler != null )
         {
            handler( sender, e );
         }
      }

      public void RaiseErrorsChanged( string propertyName )
      {
         raise_ErrorsChanged( this, new DataErrorsChangedEventArgs( propertyName ) );
      }

      #endregion

      #region Public properties

      /// <summary>
      /// Read from the host under the name IsInvalid on each access; not cached.
      /// </summary>
      public unsafe bool IsInvalid
      {
         get { return NativeHost.Native.Of( RawNativeModel ).Get<bool>( "IsInvalid" ); }
      }

      [Browsable( false )]
      public unsafe IInsertAndDefinitionModal.IEditableUpDirection* RawNativeModel
      {
         get
         {
            IInsertAndDefinitionModal.IEditableUpDirection* nativeModel = m_spNativeModel.GetPointer();
            GC.KeepAlive( this );
            return nativeModel;
         }
      }

      #endregion

      #region Protected methods

      /// <summary>
      /// Holds the native up direction and observes it: each change of a host value is raised under
      /// its name.
      /// </summary>
      protected unsafe NativeEditableUpDirectionViewModel( IInsertAndDefinitionModal.IEditableUpDirection* model )
      {
         // As in the modal view model, the handle exists before Module1.Observe registers
         // RaisePropertyChanged on the same pointer.
         m_spNativeModel = new EditableUpDirectionHandle( model );
         m_spModelObserver = new EditableUpDirectionObserverHandle( Module1.Observe<IntPtr>( model, RaisePropertyChanged ) );
         m_pModelProxy = (IObservableModelProxy*)model;
      }

      /// <summary>
      /// Releases every registered property, then lets go of the native up direction.
      /// </summary>
      private void OnDisposing()
      {
         // Same take-and-clear order as the modal view model: the destroyers run once, then the
         // up-direction handle is reset.
         Action propertyDestroyer = m_PropertyDestroyer;
         m_PropertyDestroyer = null;
         propertyDestroyer?.Invoke();
         m_spNativeModel.reset();
         m_IsDisposed = true;
      }

      protected void RegisterPropertyDestroyer( Action destroyer )
      {
         // Same equality rule: a bound method already in the list is not added again.
         if( m_PropertyDestroyer == null || Array.LastIndexOf( m_PropertyDestroyer.GetInvocationList(), destroyer ) == -1 )
         {
            m_PropertyDestroyer += destroyer;
         }
         GC.KeepAlive( this );
      }

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
      {
         // Overridden by EditableUpDirectionViewModel2, which calls this with true after
         // disconnecting its value observers.
         if( disposing )
         {
            try
            {
               OnDisposing();
            }
            finally
            {
               try
               {
                  m_spModelObserver.Dispose();
               }
               finally
               {
                  m_spNativeModel.Dispose();
               }
            }
         }
      }

      #endregion

      #region Public methods

      public void Dispose()
      {
         Dispose( true );
         GC.SuppressFinalize( this );
         GC.KeepAlive( this );
      }

      #endregion
   }
}
public sealed partial class ValueCollectionObserverHandle : IDisposable
{
   #region Pointer
   /// <summary>
   /// Block holding a value-collection observer pointer from Module1.ObserveValues;
   /// op_MemberSelection reads it back for disconnection.
   /// </summary>
   private unsafe NativeLayouts.Block16Int032* pPtr;
   #endregion

   #region Functions
   [SpecialName]
   public unsafe ManagedUI.Interop.ValueCollectionObserver* op_MemberSelection()
   {
      // The block's first slot holds the observer pointer, which ReleaseValueObservers passes to
      // Module1.DisconnectValueCollectionObserver.
      ManagedUI.Interop.ValueCollectionObserver* result = *(ManagedUI.Interop.ValueCollectionObserver**)pPtr;
      GC.KeepAlive( this );
      return result;
   }

   public unsafe void reset()
   {
      // Releases through Module1.ReleaseValueCollectionObserverPtr; pPtr keeps its value for the
      // Dispose that follows.
      Module1.ReleaseValueCollectionObserverPtr( pPtr );
      GC.KeepAlive( this );
   }
   #endregion

   #region Disponent
   [HandleProcessCorruptedStateExceptions]
   protected void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
   {
      if( disposing )
      {
         DisposeHandle();
      }
      else
      {
         FinalizeHandle();
      }
   }

   public void Dispose()
   {
      Dispose( true );
      GC.SuppressFinalize( this );
      GC.KeepAlive( this );
   }
   #endregion
   /// <summary>
   /// Wraps the pointer that Module1.ObserveValues returns in the EditableUpDirectionViewModel2
   /// constructor.
   /// </summary>
   public unsafe ValueCollectionObserverHandle(ManagedUI.Interop.ValueCollectionObserver* p) => pPtr = Module1.Block<NativeLayouts.Block16Int032>(p);
   private unsafe void DisposeHandle() => Module1.Free(ref pPtr);
   private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
namespace ManagedUI.Interop
{
   /// <summary>
   /// The debugger shows the DebuggerDisplay property below, and nq drops the quotes around it.
   /// </summary>
   [DebuggerDisplay( "{DebuggerDisplay,nq}" )]
   public abstract class EditableUpDirectionViewModel2 : NativeEditableUpDirectionViewModel, IDisposable
   {
      #region Private fields

      /// <summary>
      /// Separate from the base class's private flag; it keeps ReleaseValueObservers from running a
      /// second time.
      /// </summary>
      private bool m_IsDisposed = false;
      private ICommand m_EnterKeyCommand = null;
      private ICommand m_DeleteCommand = null;
      /// <summary>
      /// Plain storage: setting Value raises no change event and is not sent to the host.
      /// </summary>
      private InsertAndDefinitionModalViewModel.UpDirection m_Value;
      private ObservableCollection<InsertAndDefinitionModalViewModel.UpDirection> m_StandardValues;
      private ObservableCollection<InsertAndDefinitionModalViewModel.UpDirection> m_RecentValues;
      private readonly ValueCollectionObserverHandle m_spStandardValuesObserver;
      private readonly ValueCollectionObserverHandle m_spRecentValuesObserver;
      #endregion

      #region Public properties

      [DisplayName( "EnterKeyCommand" )]
      [Category( "EditableValue" )]
      public ICommand EnterKeyCommand
      {
         get { return m_EnterKeyCommand; }
      }

      /// <summary>
      /// Clears the field before raising the change, so handlers read null; the old command is
      /// disposed after the notification, and only if it implements IDisposable.
      /// </summary>
      private void DestroyEnterKeyCommandProperty()
      {
         m_InPropertyDestroyer = true;
         ICommand tempProperty = m_EnterKeyCommand;
         m_EnterKeyCommand = null;
         RaisePropertyChanged( "EnterKeyCommand" );
         if( tempProperty is IDisposable ) ( (IDisposable)tempProperty ).Dispose();
         GC.KeepAlive( this );
      }


      [DisplayName( "DeleteCommand" )]
      [Category( "EditableValue" )]
      public ICommand DeleteCommand
      {
         get { return m_DeleteCommand; }
      }

      [Category( "EditableValue" )]
      public virtual InsertAndDefinitionModalViewModel.UpDirection Value
      {
         get { return m_Value; }
         set { m_Value = value; }
      }

      /// <summary>
      /// These flags are auto-properties: they hold what callers set, are not read from the host
      /// and raise no change event.
      /// </summary>
      [Category( "EditableValue" )]
      public bool IsEnabled
      {
         get;
         set;
      }

      [Category( "EditableValue" )]
      public bool IsReadOnly
      {
         get;
         set;
      }

      [Category( "EditableValue" )]
      public bool IsHardLocked
      {
         get;
         set;
      }

      [Category( "EditableValue" )]
      public bool IsSoftLocked
      {
         get;
         set;
      }

      [Category( "EditableValue" )]
      public bool HasSyntaxError
      {
         get;
         set;
      }

      [Category( "EditableValue" )]
      public bool HasValue
      {
         get;
         set;
      }

      /// <summary>
      /// The observer callbacks read m_StandardValues when they fire, so once this setter replaces
      /// the list, later host additions go to the new one.
      /// </summary>
      [Category( "EditableValue" )]
      public ObservableCollection<InsertAndDefinitionModalViewModel.UpDirection> StandardValues
      {
         get { return m_StandardValues; }
         set { m_StandardValues = value; }
      }

      [Category( "EditableValue" )]
      public bool UseRecentValues
      {
         get;
         set;
      }

      [Category( "EditableValue" )]
      public bool CanRemoveRecentValues
      {
         get;
         set;
      }

      [Category( "EditableValue" )]
      public ObservableCollection<InsertAndDefinitionModalViewModel.UpDirection> RecentValues
      {
         // As with StandardValues, a replaced list becomes the target of later RecentValues
         // callbacks.
         get { return m_RecentValues; }
         set { m_RecentValues = value; }
      }
      #endregion

      #region Protected methods

      /// <summary>
      /// Creates the editor's commands and fills its standard and recent values from the host's
      /// lists of those names; the value observers keep them in step with the host.
      /// </summary>
      protected unsafe EditableUpDirectionViewModel2( IInsertAndDefinitionModal.IEditableUpDirection* model )
         : base( model )
      {
         // The host wrapper is fetched once and captured by both command lambdas.
         NativeHost.HostModel host = NativeHost.Native.Of( model );
         // EnterKey runs the host method of that name with no argument; its destroyer clears and
         // disposes the command at teardown.
         m_EnterKeyCommand = new ManagedUI.Controls.Commands.DelegateCommand( () => host.Invoke( "EnterKey" ) );
         RegisterPropertyDestroyer( DestroyEnterKeyCommandProperty );
         // Delete forwards the command parameter, as object, to the host method of that name.
         m_DeleteCommand = new ManagedUI.Controls.Commands.DelegateCommand<object>( value => host.Invoke( "Delete", value ) );
         // Both lists exist before the observers are registered, because the observer callbacks
         // pass these fields to the add and remove hooks.
         m_StandardValues = new ObservableCollection<InsertAndDefinitionModalViewModel.UpDirection>();
         m_RecentValues = new ObservableCollection<InsertAndDefinitionModalViewModel.UpDirection>();
         // Watches the host list named StandardValues: each added native value goes to
         // AddCollectionValue, and each removed one to RemoveCollectionValue, with
         // m_StandardValues as the target.
         m_spStandardValuesObserver = new ValueCollectionObserverHandle( Module1.ObserveValues<ValueCollectionObserver, NativeLayouts.UpDirectionSharedPtr>( model, "StandardValues", spValue => AddCollectionValue( m_StandardValues, spValue ), spValue => RemoveCollectionValue( m_StandardValues, spValue ) ) );
         // Same for the host list named RecentValues, targeting m_RecentValues.
         m_spRecentValuesObserver = new ValueCollectionObserverHandle( Module1.ObserveValues<ValueCollectionObserver, NativeLayouts.UpDirectionSharedPtr>( model, "RecentValues", spValue => AddCollectionValue( m_RecentValues, spValue ), spValue => RemoveCollectionValue( m_RecentValues, spValue ) ) );
      }

      /// <summary>
      /// Subclasses decide how a native value pointer becomes, or is matched to, an entry of the
      /// given list.
      /// </summary>
      protected abstract unsafe void AddCollectionValue( ObservableCollection<InsertAndDefinitionModalViewModel.UpDirection> collection, NativeLayouts.UpDirectionSharedPtr* spValue );

      protected abstract unsafe void RemoveCollectionValue( ObservableCollection<InsertAndDefinitionModalViewModel.UpDirection> collection, NativeLayouts.UpDirectionSharedPtr* spValue );

      /// <summary>
      /// Runs once: after the flag is set, later calls return at once.
      /// </summary>
      private unsafe void ReleaseValueObservers()
      {
         if( m_IsDisposed )
         {
            return;
         }
         // Each observer is disconnected through the pointer read from its handle before reset
         // releases that handle's observer.
         Module1.DisconnectValueCollectionObserver( m_spStandardValuesObserver.op_MemberSelection() );
         m_spStandardValuesObserver.reset();
         Module1.DisconnectValueCollectionObserver( m_spRecentValuesObserver.op_MemberSelection() );
         m_spRecentValuesObserver.reset();
         if( !m_IsDisposed )
         {
            m_IsDisposed = true;
         }
      }

      protected virtual string DebuggerDisplay
      {
         get
         {
            string debuggerDisplay;
            string debuggerDisplay2 = "}";
            // Assigning to Enum boxes the value; ToString gives the member name, or the number for
            // an undefined value, so 7 with no member shows as {7}.
            Enum unmanagedMember = Value;
            debuggerDisplay = unmanagedMember.ToString();
            string debuggerDisplay3 = "{" + debuggerDisplay + debuggerDisplay2;
            GC.KeepAlive( this );
            return debuggerDisplay3;
         }
      }

      /// <summary>
      /// Teardown order: the value observers are disconnected and reset, then the base runs
      /// destroyers, resets the model and disposes its handles, then the recent and standard
      /// observer handles are disposed.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            try
            {
               // Observers are disconnected before the base tears down, so no add or remove
               // callback reaches the lists during the rest of disposal.
               ReleaseValueObservers();
            }
            finally
            {
               try
               {
                  base.Dispose( true );
               }
               finally
               {
                  try
                  {
                     m_spRecentValuesObserver.Dispose();
                  }
                  finally
                  {
                     m_spStandardValuesObserver.Dispose();
                  }
               }
            }
         }
         else
         {
            try
            {
            }
            finally
            {
               // Only calls base.Dispose(false), which releases nothing in the base class.
               base.Dispose( false );
            }
         }
      }
      #endregion
   }
}
