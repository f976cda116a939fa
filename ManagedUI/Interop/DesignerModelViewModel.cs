/*
 * Wraps a native designer as a managed view model that forwards host value changes to
 * PropertyChanged and reads HasErrors and IsInvalid from the host by name. The constructor puts
 * the pointer in a handle and registers RaisePropertyChanged with a ModelObserver. Derived code
 * registers destroyer actions and fills catalog-item and coolant fields through the two Set
 * helpers. Dispose first runs the destroyers and resets the handle, then disposes the observer and
 * the handle in nested finally blocks.
 */
using System;
using System.ComponentModel;
using Cnc.Tool.Applets.MillToolDesigner.Observable;

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public unsafe partial class DesignerModelViewModel : IViewModelBase, IDisposable
	{
		public static string IsInvalidPropertyName;
		public static string ErrorSeverity;
		public static string WarningSeverity;
		public static string InformationSeverity;

		/// <summary>
		/// Backing delegate lists for the two events, swapped with CompareExchange by the add and
		/// remove accessors.
		/// </summary>
		private PropertyChangedEventHandler _PropertyChangedEvent;
		private EventHandler<DataErrorsChangedEventArgs> _ErrorsChangedEvent;
		/// <summary>
		/// Handle that owns the native designer pointer; it is reset in ReleaseNativeModel and
		/// disposed last in Dispose.
		/// </summary>
		protected readonly DesignerObserverHandle m_spNativeModel;
		/// <summary>
		/// Holds the model's own address, seen as the proxy interface; it is not owned or freed
		/// here.
		/// </summary>
		protected IObservableModelProxy* m_pModelProxy;
		protected bool m_InPropertyDestroyer;
		private readonly ModelObserver m_spModelObserver;
		private bool m_IsDisposed;
		/// <summary>
		/// Destroyers collected by RegisterPropertyDestroyer and run once by ReleaseNativeModel.
		/// </summary>
		private Action m_PropertyDestroyer;

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler handler = _PropertyChangedEvent;
				PropertyChangedEventHandler assumed;
				// A lock-free add: the loop repeats until CompareExchange finds the list it
				// started from, so a subscriber added at the same moment on another thread is not
				// lost.
				do
				{
					assumed = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref _PropertyChangedEvent, assumed + value, assumed);
				} while (assumed != handler);
				GC.KeepAlive(this);
			}
			remove
			{
				PropertyChangedEventHandler handler = _PropertyChangedEvent;
				PropertyChangedEventHandler assumed;
				do
				{
					assumed = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref _PropertyChangedEvent, assumed - value, assumed);
				} while (assumed != handler);
				GC.KeepAlive(this);
			}
		}

		protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
		{
			// A local copy, so a remove on another thread after the null check cannot make the
			// call fail.
			PropertyChangedEventHandler handler = _PropertyChangedEvent;
			if (handler != null)
				handler(value0, value1);
		}

		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public virtual bool HasErrors
		{
			// Read from the host under the name HasErrors each time; this class keeps no copy.
			get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
		}

		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
		{
			add
			{
				EventHandler<DataErrorsChangedEventArgs> handler = _ErrorsChangedEvent;
				EventHandler<DataErrorsChangedEventArgs> assumed;
				do
				{
					assumed = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref _ErrorsChangedEvent, assumed + value, assumed);
				} while (assumed != handler);
				GC.KeepAlive(this);
			}
			remove
			{
				EventHandler<DataErrorsChangedEventArgs> handler = _ErrorsChangedEvent;
				EventHandler<DataErrorsChangedEventArgs> assumed;
				do
				{
					assumed = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref _ErrorsChangedEvent, assumed - value, assumed);
				} while (assumed != handler);
				GC.KeepAlive(this);
			}
		}

		protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
		{
			EventHandler<DataErrorsChangedEventArgs> handler = _ErrorsChangedEvent;
			if (handler != null)
				handler(value0, value1);
		}

		public bool IsInvalid
		{
			get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
		}

		[Browsable(false)]
		public IDesigner* RawNativeModel
		{
			get
			{
				// Read through the handle on each call rather than stored, so it follows the
				// handle's reset.
				IDesigner* result = m_spNativeModel.GetPointer();
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Holds the native designer and observes it: each change of a host value is raised under its
		/// name.
		/// </summary>
		protected DesignerModelViewModel(IDesigner* model)
		{
			m_spNativeModel = new DesignerObserverHandle(model);
			// ModelObserver owns the registration that sends each changed name to
			// RaisePropertyChanged; Dispose frees it after the destroyers have run.
			m_spModelObserver = new ModelObserver(Module1.Observe<IntPtr>(model, RaisePropertyChanged));
			m_pModelProxy = (IObservableModelProxy*)model;
		}

		/// <summary>
		/// Releases every registered property, then lets go of the native designer.
		/// </summary>
		private void ReleaseNativeModel()
		{
			// Clearing the field before invoking means a repeated release finds null and no
			// destroyer runs twice.
			Action propertyDestroyer = m_PropertyDestroyer;
			m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			// The reset comes after the destroyers, so listeners to their change events can still
			// read the model.
			m_spNativeModel.reset();
			m_IsDisposed = true;
		}

		protected void RegisterPropertyDestroyer(Action destroyer)
		{
			// LastIndexOf uses delegate equality, so one method of one instance is added once,
			// however often it is registered.
			if (m_PropertyDestroyer is null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
			{
				m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
			}

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Work happens only when disposing; each later step sits in a finally, so a throw from an
		/// earlier one still lets the observer and the handle be disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseNativeModel();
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

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}

		public void RaiseErrorsChanged(string propertyName)
		{
			raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}

		protected void SetCatalogItemReference(ref CatalogItemReferenceCollection field, ICatalogItemReferenceCollection* collection)
		{
			// The field gets a new wrapper over the collection pointer; any object it held before
			// is replaced, and this method does not dispose it.
			field = new CatalogItemReferenceCollection((NativeStub51*)collection);
		}

		protected void SetCoolantReference(ref CoolantViewModel field, IToolCoolantReferenceCollection* collection)
		{
			// Same pattern as SetCatalogItemReference: the field is overwritten with a new view
			// model over the given collection.
			field = new CoolantViewModel((NativeStub79*)collection);
		}
	}
}
