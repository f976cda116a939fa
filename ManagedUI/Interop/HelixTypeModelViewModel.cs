/*
 * Exposes a native editable helix-type model as a managed view model; EditableValueViewModel
 * builds on it. The constructor wraps the pointer in a HelixTypeAccessor and registers
 * RaisePropertyChanged with a HelixTypeObserver, so host changes reach PropertyChanged. HasErrors,
 * IsInvalid and RawNativeModel read through the accessor on every call. Derived classes register
 * destroyers; Dispose runs them and resets the accessor, then disposes the observer and the
 * accessor in nested finally blocks.
 */
using System;
using System.ComponentModel;
using ManagedUI.Interop;
using Cnc.Tool;
using Cnc.Tool.Applets.MillToolDesigner.Observable;

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public unsafe partial class HelixTypeModelViewModel : IViewModelBase, IDisposable
	{
		public static string IsInvalidPropertyName;
		public static string ErrorSeverity;
		public static string WarningSeverity;
		public static string InformationSeverity;

		/// <summary>
		/// Backing lists for PropertyChanged and ErrorsChanged, which the event accessors replace
		/// atomically.
		/// </summary>
		private PropertyChangedEventHandler _PropertyChangedEvent;
		private EventHandler<DataErrorsChangedEventArgs> _ErrorsChangedEvent;
		/// <summary>
		/// Accessor whose block holds the model pointer; ReleaseNativeModel resets it and Dispose
		/// frees it after the observer.
		/// </summary>
		protected readonly HelixTypeAccessor m_spNativeModel;
		/// <summary>
		/// Holds the model's own address, cast to the proxy interface; this class does not free it.
		/// </summary>
		protected IObservableModelProxy* m_pModelProxy;
		protected bool m_InPropertyDestroyer;
		private readonly HelixTypeObserver m_spModelObserver;
		private bool m_IsDisposed;
		/// <summary>
		/// Filled by RegisterPropertyDestroyer, for example with DestroyEnterKeyCommandProperty
		/// from EditableValueViewModel, and emptied when run.
		/// </summary>
		private Action m_PropertyDestroyer;

		/// <summary>
		/// The disposing path releases in a fixed order (destroyers and reset, then observer, then
		/// accessor), each later step guarded by finally.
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
			// A local copy keeps a concurrent remove from turning the delegate null between the
			// check and the call.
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
				do
				{
					// The loop repeats until CompareExchange finds the list it started from, so
					// concurrent subscribers are not lost.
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

		public virtual bool HasErrors
		{
			// Asked of the host by name on each read.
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

		public bool IsInvalid
		{
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
		}

		[Browsable(false)]
		public IDesigner.IEditableHelixType* RawNativeModel
		{
			get
			{
				// The pointer is read from the accessor's block on each call, not kept in this
				// object.
				IDesigner.IEditableHelixType* result = m_spNativeModel.GetModel();
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Holds the native helix type and observes it: each change of a host value is raised
		/// under its name.
		/// </summary>
		protected unsafe HelixTypeModelViewModel(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableHelixType* model)
		{
			m_spNativeModel = new global::HelixTypeAccessor(model);
			// HelixTypeObserver owns the registration returned by Observe and frees it during
			// Dispose.
			m_spModelObserver = new global::HelixTypeObserver(global::Module1.Observe<global::System.IntPtr>(model, RaisePropertyChanged));
			m_pModelProxy = (global::IObservableModelProxy*)model;
		}

		/// <summary>
		/// Releases every registered property, then lets go of the native helix type.
		/// </summary>
		private void ReleaseNativeModel()
		{
			// The list is taken and set to null before it runs, so a repeated release runs
			// nothing.
			Action propertyDestroyer = m_PropertyDestroyer;
			m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			// The reset waits until after the destroyers, whose change events may lead listeners
			// to read the model.
			m_spNativeModel.reset();
			m_IsDisposed = true;
		}

		protected void RegisterPropertyDestroyer(Action destroyer)
		{
			// Because delegate equality compares target and method, a destroyer registered twice
			// stays in the list once.
			if (m_PropertyDestroyer is null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
			{
				m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
			}

			GC.KeepAlive(this);
		}
	}
}
