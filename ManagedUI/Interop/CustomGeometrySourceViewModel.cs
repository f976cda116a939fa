/*
 * Wraps a native editable custom geometry source as a managed view model that reports property and
 * error changes. The constructor wraps the pointer in an accessor and registers
 * RaisePropertyChanged as the callback of a model observer. HasErrors and IsInvalid ask the host
 * by name on every read, through RawNativeModel. On Dispose, registered destroyers run and the
 * accessor is reset; then the observer and the accessor are disposed in nested finally blocks, so
 * a throw in one step does not skip the later steps.
 */
using System;
using System.ComponentModel;
using ManagedUI.Interop;
using Cnc.Tool;
using Cnc.Tool.Applets.MillToolDesigner.Observable;

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public unsafe partial class CustomGeometrySourceViewModel : IViewModelBase, IDisposable
	{
		public static string IsInvalidPropertyName;
		public static string ErrorSeverity;
		public static string WarningSeverity;
		public static string InformationSeverity;

		/// <summary>
		/// Backing delegate lists for the two events: add and remove swap them atomically, and the
		/// raise methods copy them before calling.
		/// </summary>
		private PropertyChangedEventHandler _PropertyChangedEvent;
		private EventHandler<DataErrorsChangedEventArgs> _ErrorsChangedEvent;
		/// <summary>
		/// Owns the native block that holds the model pointer: RawNativeModel reads through it,
		/// ReleaseNativeModel resets it and Dispose frees it last.
		/// </summary>
		protected readonly CustomGeometryAccessor m_spNativeModel;
		/// <summary>
		/// Holds the model's own address, viewed as the proxy interface; nothing in this class
		/// frees it.
		/// </summary>
		protected IObservableModelProxy* m_pModelProxy;
		protected bool m_InPropertyDestroyer;
		private readonly CustomGeometryObserver m_spModelObserver;
		private bool m_IsDisposed;
		/// <summary>
		/// Multicast list that RegisterPropertyDestroyer builds and ReleaseNativeModel runs.
		/// </summary>
		private Action m_PropertyDestroyer;

		/// <summary>
		/// Only the disposing path does work; the observer and then the accessor are disposed even
		/// if an earlier step throws.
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

		protected virtual void raise_PropertyChanged(object value0, System.ComponentModel.PropertyChangedEventArgs value1)
		{
			// Copied to a local so that a concurrent remove between the null check and the call
			// cannot make it null.
			PropertyChangedEventHandler handler = _PropertyChangedEvent;
			if (handler != null)
				handler(value0, value1);
		}

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler handler = _PropertyChangedEvent;
				PropertyChangedEventHandler assumed;
				// CompareExchange stores the combined list only if the field still holds the list
				// it was built from, and returns what it found; any other result means another
				// thread changed the field, so the loop retries.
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

		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public unsafe virtual bool HasErrors
		{
			// Asked of the host by name on every read; nothing is cached here.
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
		}

		protected virtual void raise_ErrorsChanged(object value0, System.ComponentModel.DataErrorsChangedEventArgs value1)
		{
			EventHandler<DataErrorsChangedEventArgs> handler = _ErrorsChangedEvent;
			if (handler != null)
				handler(value0, value1);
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

		public void RaiseErrorsChanged(string propertyName)
		{
			raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}

		public unsafe bool IsInvalid
		{
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
		}

		[Browsable(false)]
		public IDesigner.IEditableCustomGeometrySource* RawNativeModel
		{
			get
			{
				IDesigner.IEditableCustomGeometrySource* result = m_spNativeModel.GetModel();
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Holds the native custom geometry source and observes it: each change of a host value is raised
		/// under its name.
		/// </summary>
		protected unsafe CustomGeometrySourceViewModel(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableCustomGeometrySource* model)
		{
			m_spNativeModel = new global::CustomGeometryAccessor(model);
			// The registration returned by Observe belongs to the observer wrapper, which Dispose
			// frees after the destroyers have run.
			m_spModelObserver = new global::CustomGeometryObserver(global::Module1.Observe<global::System.IntPtr>(model, RaisePropertyChanged));
			m_pModelProxy = (global::IObservableModelProxy*)model;
		}

		/// <summary>
		/// Releases every registered property, then lets go of the native custom geometry source.
		/// </summary>
		private void ReleaseNativeModel()
		{
			// The list is taken and cleared before it runs, so a second call finds null and runs
			// nothing.
			Action propertyDestroyer = m_PropertyDestroyer;
			m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			// The reset comes after the destroyers, so handlers of the changes they raise can
			// still read through RawNativeModel.
			m_spNativeModel.reset();
			m_IsDisposed = true;
		}

		protected void RegisterPropertyDestroyer(Action destroyer)
		{
			// Delegate equality compares target and method, so registering the same method of the
			// same instance twice leaves it in the list once.
			if (m_PropertyDestroyer is null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
			{
				m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
			}

			GC.KeepAlive(this);
		}
	}
}
