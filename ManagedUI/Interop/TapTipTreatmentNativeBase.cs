/*
 * Wraps a native editable tap tip treatment as a bindable view model. The constructor stores the
 * model in a handle, subscribes an observer that forwards each changed name to
 * RaisePropertyChanged, and keeps the same pointer as a proxy; HasErrors and IsInvalid are fetched
 * from the host by name on each read. Teardown actions that derived classes register run once in
 * ReleaseModel, after which the model handle is reset, and Dispose(true) then disposes the
 * observer and the model handle inside nested finally blocks.
 */
using Cnc.Tool.Applets.MillToolDesigner.Observable;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class TapTipTreatmentNativeBase : IViewModelBase, IDisposable
	{
		public static string IsInvalidPropertyName;
		public static string ErrorSeverity;
		public static string WarningSeverity;
		public static string InformationSeverity;
		private PropertyChangedEventHandler m_PropertyChangedHandler;
		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;
		/// <summary>
		/// Despite its type name, this holds the native model pointer; RawNativeModel reads it
		/// through GetTreatmentPointer.
		/// </summary>
		protected readonly TapTipTreatmentObserver m_spNativeModel;
		/// <summary>
		/// The model's address cast to the proxy interface; it is not owned by any handle.
		/// </summary>
		protected unsafe IObservableModelProxy* m_pModelProxy;
		protected bool m_InPropertyDestroyer;
		/// <summary>
		/// Holds the subscription made in the constructor; disposed after ReleaseModel.
		/// </summary>
		private readonly TapTipTreatmentHandle m_spModelObserver;
		private bool m_IsDisposed;
		/// <summary>
		/// Multicast delegate of teardown actions, run in registration order.
		/// </summary>
		private Action m_PropertyDestroyer;
		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			// Locking on the instance keeps concurrent add and remove from overwriting each
			// other's combined delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine(this.m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove(this.m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
		{
			// The handler is read once, so a concurrent unsubscribe cannot null it between the
			// check and the call.
			PropertyChangedEventHandler handler = this.m_PropertyChangedHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		public virtual void RaisePropertyChanged(string propertyName)
		{
			this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		public unsafe virtual bool HasErrors
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
		}
		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(this.m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(this.m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
		}
		[SpecialName]
		protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
		{
			EventHandler<DataErrorsChangedEventArgs> handler = this.m_ErrorsChangedHandler;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}
		public void RaiseErrorsChanged(string propertyName)
		{
			this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}
		public unsafe bool IsInvalid
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
		}
		[Browsable(false)]
		public unsafe IDesigner.IEditableTapTipTreatment* RawNativeModel
		{
			get
			{
				// GC.KeepAlive keeps this object reachable until the pointer is read from its
				// handle.
				IDesigner.IEditableTapTipTreatment* result = this.m_spNativeModel.GetTreatmentPointer();
				GC.KeepAlive(this);
				return result;
			}
		}
		/// <summary>
		/// Holds the native tap tip treatment and observes it: each change of a host value is raised
		/// under its name.
		/// </summary>
		protected unsafe TapTipTreatmentNativeBase(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableTapTipTreatment* model)
		{
			m_spNativeModel = new global::TapTipTreatmentObserver(model);
			// Passing the virtual RaisePropertyChanged lets overrides in derived classes see each
			// change name the host reports.
			m_spModelObserver = new global::TapTipTreatmentHandle(global::Module1.Observe<global::System.IntPtr>(model, RaisePropertyChanged));
			m_pModelProxy = (global::IObservableModelProxy*)model;
		}

		/// <summary>
		/// Releases every registered property, then lets go of the native tap tip treatment.
		/// </summary>
		private void ReleaseModel()
		{
			// Clearing the field before invoking means a repeated ReleaseModel runs no destroyer
			// twice.
			Action propertyDestroyer = m_PropertyDestroyer;
			m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			// Reset only after the destroyers have run, so they can still reach the model.
			m_spNativeModel.reset();
			m_IsDisposed = true;
		}

		protected void RegisterPropertyDestroyer(Action destroyer)
		{
			// The invocation list is compared by delegate equality, target and method, so a second
			// registration of the same destroyer is skipped.
			if (this.m_PropertyDestroyer == null || Array.LastIndexOf<Delegate>(this.m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
			{
				this.m_PropertyDestroyer = (Action)Delegate.Combine(this.m_PropertyDestroyer, destroyer);
			}
			GC.KeepAlive(this);
		}
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only an explicit dispose releases the native handles; with disposing false this
			// method does nothing.
			if (disposing)
			{
				try
				{
					this.ReleaseModel();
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
			// Cleanup is complete, so the finalizer need not run.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
