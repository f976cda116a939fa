/*
 * Wraps a native tool assembly mating model in a bindable view model. The native base holds the
 * model through NativeToolAssemblyMatingModel and a registration through
 * NativeToolAssemblyMatingObserver, which routes each host value change to RaisePropertyChanged.
 * Its teardown runs the registered property destroyers, resets the model handle, then disposes the
 * observer and the model handle. ToolAssemblyMatingViewModel adds four commands that invoke host
 * methods by name and an editable stop-on-contact value. It registers a destroyer for each of
 * these five, so teardown clears them and raises a change for each name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using ManagedUI.Interop;

namespace ManagedUI.Interop
{
   [TypeConverter( typeof( ExpandableObjectConverter ) )]
   public partial class NativeToolAssemblyMatingViewModel : IViewModelBase, IDisposable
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
      /// Owns the native model: GetToolAssemblyMating returns its pointer, and reset releases it
      /// during OnDisposing.
      /// </summary>
      protected readonly NativeToolAssemblyMatingModel m_spNativeModel;
      protected unsafe IObservableModelProxy* m_pModelProxy;
      protected bool m_InPropertyDestroyer;
      /// <summary>
      /// Holds the registration made in the constructor; it is disposed before the model handle.
      /// </summary>
      private readonly NativeToolAssemblyMatingObserver m_spModelObserver;
      private bool m_IsDisposed;
      private Action m_PropertyDestroyer;

      #endregion

      #region Events

      public virtual event PropertyChangedEventHandler PropertyChanged
      {
         // Synchronized locks on this instance, so concurrent subscribers cannot lose each other
         // in the delegate field's read-modify-write.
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
         // The local copy keeps the null test and the call on the same delegate if a handler
         // unsubscribes meanwhile.
         PropertyChangedEventHandler handler = m_PropertyChanged;
         if( handler != null )
         {
            handler( sender, e );
         }
      }

      /// <summary>
      /// Passed to Module1.Observe as the callback, so each host value change is raised here under
      /// its name.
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
      public unsafe IToolAssemblyMating* RawNativeModel
      {
         get
         {
            // Each read forwards to the handle; nothing is cached, and every host value read goes
            // through this pointer.
            IToolAssemblyMating* nativeModel = m_spNativeModel.GetToolAssemblyMating();
            GC.KeepAlive( this );
            return nativeModel;
         }
      }

      #endregion

      #region Protected methods

      /// <summary>
      /// Holds the native model and observes it: each change of a host value is raised under its
      /// name.
      /// </summary>
      protected unsafe NativeToolAssemblyMatingViewModel( IToolAssemblyMating* model )
      {
         m_spNativeModel = new NativeToolAssemblyMatingModel( model );
         // Observe receives the raw model and RaisePropertyChanged; the returned registration is
         // wrapped so disposal releases it.
         m_spModelObserver = new NativeToolAssemblyMatingObserver( Module1.Observe<IntPtr>( model, RaisePropertyChanged ) );
         // Same address as the model, kept as the proxy interface; not owned.
         m_pModelProxy = (IObservableModelProxy*)model;
      }

      /// <summary>
      /// Releases every registered property, then lets go of the native model.
      /// </summary>
      private void OnDisposing()
      {
         // Taking and clearing the list first means each destroyer runs at most once, even if
         // disposal re-enters.
         Action propertyDestroyer = m_PropertyDestroyer;
         m_PropertyDestroyer = null;
         propertyDestroyer?.Invoke();
         // reset comes after the destroyers, so every property is cleared before the model is
         // released.
         m_spNativeModel.reset();
         m_IsDisposed = true;
      }

      protected void RegisterPropertyDestroyer( Action destroyer )
      {
         // Delegate equality compares method and target, so registering the same destroyer twice
         // keeps one entry.
         if( m_PropertyDestroyer == null || Array.LastIndexOf( m_PropertyDestroyer.GetInvocationList(), destroyer ) == -1 )
         {
            m_PropertyDestroyer += destroyer;
         }
         GC.KeepAlive( this );
      }

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool disposing )
      {
         // With disposing false nothing is released; the nested finally blocks dispose the
         // observer and then the model even if a destroyer throws.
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
         // Teardown already ran, so the runtime is told to skip finalization.
         GC.SuppressFinalize( this );
         GC.KeepAlive( this );
      }

      public void RaiseErrorsChanged( string propertyName )
      {
         // Raises ErrorsChanged for the given name with this object as sender.
         raise_ErrorsChanged( this, new DataErrorsChangedEventArgs( propertyName ) );
      }

      #endregion
   }
}
namespace PelroLin.ViewModels
{
   public class ToolAssemblyMatingViewModel : NativeToolAssemblyMatingViewModel, IDisposable
   {
      #region Private fields

      private bool m_IsDisposed = false;
      private ICommand m_MateCoincidentCommand = null;
      private ICommand m_MatePerpendicularCommand = null;
      private ICommand m_MateParallelCommand = null;
      private ICommand m_MateDynamicCommand = null;
      private EditableBoolViewModel m_IsStoppingOnContact = null;

      #endregion

      #region Construction

      /// <summary>
      /// The four mates are carried out by the host; the stop-on-contact option is the host's
      /// editable value. Each is released by its destroyer.
      /// </summary>
      public unsafe ToolAssemblyMatingViewModel( IToolAssemblyMating* model )
         : base( model )
      {
         // The host wrapper is fetched once and captured by every command lambda.
         NativeHost.HostModel host = NativeHost.Native.Of( model );
         // Each mate command invokes the host method of the same name with no argument, and its
         // destroyer is registered right after so teardown clears it.
         m_MateCoincidentCommand = new ManagedUI.Controls.Commands.DelegateCommand( () => host.Invoke( "MateCoincident" ) );
         RegisterPropertyDestroyer( DestroyMateCoincidentCommandProperty );
         m_MatePerpendicularCommand = new ManagedUI.Controls.Commands.DelegateCommand( () => host.Invoke( "MatePerpendicular" ) );
         RegisterPropertyDestroyer( DestroyMatePerpendicularCommandProperty );
         m_MateParallelCommand = new ManagedUI.Controls.Commands.DelegateCommand( () => host.Invoke( "MateParallel" ) );
         RegisterPropertyDestroyer( DestroyMateParallelCommandProperty );
         m_MateDynamicCommand = new ManagedUI.Controls.Commands.DelegateCommand( () => host.Invoke( "MateDynamic" ) );
         RegisterPropertyDestroyer( DestroyMateDynamicCommandProperty );
         // The editable value wraps the host's child named IsStoppingOnContact.
         m_IsStoppingOnContact = new EditableBoolViewModel( host.Child( "IsStoppingOnContact" ) );
         RegisterPropertyDestroyer( DestroyIsStoppingOnContactProperty );
      }

      #endregion

      #region Public properties

      [DisplayName( "MateCoincidentCommand" )]
      public ICommand MateCoincidentCommand
      {
         get { return m_MateCoincidentCommand; }
      }

      private void DestroyMateCoincidentCommandProperty()
      {
         // Marks that a destroyer is running before the field is cleared and the change raised.
         m_InPropertyDestroyer = true;
         ICommand tempProperty = m_MateCoincidentCommand;
         // The field is cleared before the change is raised, so bindings read null; the old
         // command is disposed afterwards only if it implements IDisposable.
         m_MateCoincidentCommand = null;
         RaisePropertyChanged( "MateCoincidentCommand" );
         if( tempProperty is IDisposable ) ( (IDisposable)tempProperty ).Dispose();
         GC.KeepAlive( this );
      }


      [DisplayName( "MatePerpendicularCommand" )]
      public ICommand MatePerpendicularCommand
      {
         get { return m_MatePerpendicularCommand; }
      }

      /// <summary>
      /// Same clear, notify, then dispose order, for the perpendicular mate.
      /// </summary>
      private void DestroyMatePerpendicularCommandProperty()
      {
         m_InPropertyDestroyer = true;
         ICommand tempProperty = m_MatePerpendicularCommand;
         m_MatePerpendicularCommand = null;
         RaisePropertyChanged( "MatePerpendicularCommand" );
         if( tempProperty is IDisposable ) ( (IDisposable)tempProperty ).Dispose();
         GC.KeepAlive( this );
      }


      [DisplayName( "MateParallelCommand" )]
      public ICommand MateParallelCommand
      {
         get { return m_MateParallelCommand; }
      }

      /// <summary>
      /// Same order, for the parallel mate.
      /// </summary>
      private void DestroyMateParallelCommandProperty()
      {
         m_InPropertyDestroyer = true;
         ICommand tempProperty = m_MateParallelCommand;
         m_MateParallelCommand = null;
         RaisePropertyChanged( "MateParallelCommand" );
         if( tempProperty is IDisposable ) ( (IDisposable)tempProperty ).Dispose();
         GC.KeepAlive( this );
      }


      [DisplayName( "MateDynamicCommand" )]
      public ICommand MateDynamicCommand
      {
         get { return m_MateDynamicCommand; }
      }

      /// <summary>
      /// Same order, for the dynamic mate.
      /// </summary>
      private void DestroyMateDynamicCommandProperty()
      {
         m_InPropertyDestroyer = true;
         ICommand tempProperty = m_MateDynamicCommand;
         m_MateDynamicCommand = null;
         RaisePropertyChanged( "MateDynamicCommand" );
         if( tempProperty is IDisposable ) ( (IDisposable)tempProperty ).Dispose();
         GC.KeepAlive( this );
      }

      public EditableBoolViewModel IsStoppingOnContact
      {
         get { return m_IsStoppingOnContact; }
      }

      private void DestroyIsStoppingOnContactProperty()
      {
         m_InPropertyDestroyer = true;
         EditableBoolViewModel tempProperty = m_IsStoppingOnContact;
         m_IsStoppingOnContact = null;
         RaisePropertyChanged( "IsStoppingOnContact" );
         // Here the test is only for null; a non-null EditableBoolViewModel is then disposed
         // through IDisposable.
         if( tempProperty != null ) ( (IDisposable)tempProperty ).Dispose();
         GC.KeepAlive( this );
      }
      #endregion

      #region Protected methods

      /// <summary>
      /// Only sets this class's flag, then leaves all releasing to the base, whose OnDisposing runs
      /// the five destroyers registered in the constructor.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            try
            {
               if( !m_IsDisposed )
               {
                  m_IsDisposed = true;
               }
            }
            finally
            {
               base.Dispose( true );
            }
         }
         else
         {
            try
            {
            }
            finally
            {
               // Dispose(false) reaches the base, which releases nothing on that path.
               base.Dispose( false );
            }
         }
      }
      #endregion
   }
}
