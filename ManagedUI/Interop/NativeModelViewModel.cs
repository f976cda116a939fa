/*
 * Wraps a native model pointer as a view model that raises property-changed and errors-changed
 * events. The constructor keeps the pointer in a ViewModelNativeHandle. It passes
 * RaisePropertyChanged as the callback to Module1.Observe and keeps the returned observer in a
 * ViewModelObserverHandle. Both events live in private delegate fields that the add and remove
 * accessors change under a lock. Dispose(true) runs any property destroyers and resets the model,
 * then disposes the observer handle before the model handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
	[global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]
	public partial class NativeModelViewModel : global::ManagedUI.Interop.IViewModelBase, global::System.IDisposable
	{
		public static string IsInvalidPropertyName;

		public static string ErrorSeverity;

		public static string WarningSeverity;

		public static string InformationSeverity;

		/// <summary>
		/// Holds the native model and observes it: each change of a host value is raised under
		/// its name.
		/// </summary>
		protected unsafe NativeModelViewModel(global::NativeWord27* model)
		{
			this.m_spNativeModel = new global::ViewModelNativeHandle(model);
			// The delegate is bound to the virtual RaisePropertyChanged, so an override in a
			// derived class receives the observer's callbacks.
			this.m_spModelObserver = new global::ViewModelObserverHandle(global::Module1.Observe<global::System.IntPtr>(model, this.RaisePropertyChanged));
			// Points to the same address as the model, reinterpreted as the proxy interface; the
			// cast copies nothing.
			this.m_pModelProxy = (global::IObservableModelProxy*)model;
		}

		private void __nativeFinalizerBody()
		{
		}

		/// <summary>
		/// Releases every registered property, then lets go of the native model.
		/// </summary>
		private void __managedFinalizerBody()
		{
			// The field is read and cleared before invoking. A destroyer that leads back here, or
			// a later disposal, then finds null and does not run the destroyers again.
			global::System.Action propertyDestroyer = this.m_PropertyDestroyer;
			this.m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			this.m_spNativeModel.reset();
			this.m_IsDisposed = true;
		}

		public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			// Synchronized locks on this instance, so two concurrent subscriptions cannot
			// overwrite each other's Combine result.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_PropertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(this.m_PropertyChanged, value);
				global::System.GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_PropertyChanged = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(this.m_PropertyChanged, value);
				global::System.GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged(object value0, global::System.ComponentModel.PropertyChangedEventArgs value1)
		{
			// The local copy means a remove on another thread between the null check and the call
			// cannot leave a null delegate to invoke.
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.m_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(value0, value1);
			}
		}

		/// <summary>
		/// The sender passed on is always this instance, not the native caller.
		/// </summary>
		public virtual void RaisePropertyChanged(string propertyName)
		{
			this.raise_PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		public virtual event global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_ErrorsChanged = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)global::System.Delegate.Combine(this.m_ErrorsChanged, value);
				global::System.GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_ErrorsChanged = (global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs>)global::System.Delegate.Remove(this.m_ErrorsChanged, value);
				global::System.GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_ErrorsChanged(object value0, global::System.ComponentModel.DataErrorsChangedEventArgs value1)
		{
			global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> errorsChanged = this.m_ErrorsChanged;
			if (errorsChanged != null)
			{
				errorsChanged(value0, value1);
			}
		}

		/// <summary>
		/// Uses the same pattern as RaisePropertyChanged for the errors event, but this method is
		/// not virtual.
		/// </summary>
		public void RaiseErrorsChanged(string propertyName)
		{
			this.raise_ErrorsChanged(this, new global::System.ComponentModel.DataErrorsChangedEventArgs(propertyName));
		}

		[global::System.ComponentModel.Browsable(false)]
		public unsafe global::NativeWord27* RawNativeModel
		{
			get
			{
				// Reads the pointer stored in the handle's block; KeepAlive keeps this object
				// reachable until the read finishes.
				global::NativeWord27* result = this.m_spNativeModel.GetNativeModel();
				global::System.GC.KeepAlive(this);
				return result;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// With false, nothing is released here. With true, the nested finally blocks still
			// dispose the observer and then the model handle if an earlier step throws.
			if (A_0)
			{
				try
				{
					this.__managedFinalizerBody();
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
			global::System.GC.SuppressFinalize(this);
			global::System.GC.KeepAlive(this);
		}

		private global::System.ComponentModel.PropertyChangedEventHandler m_PropertyChanged;

		private global::System.EventHandler<global::System.ComponentModel.DataErrorsChangedEventArgs> m_ErrorsChanged;

		protected readonly global::ViewModelNativeHandle m_spNativeModel;

		protected unsafe global::IObservableModelProxy* m_pModelProxy;

		protected bool m_InPropertyDestroyer;

		private readonly global::ViewModelObserverHandle m_spModelObserver;

		private bool m_IsDisposed;

		private global::System.Action m_PropertyDestroyer;
	}
}
