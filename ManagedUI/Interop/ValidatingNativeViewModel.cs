/*
 * Applies the same view-model pattern to an IConnection pointer, held in a NativeModelHandle4 and
 * observed through a ModelObserverHandle4, and adds validation state and property cleanup.
 * HasErrors and IsInvalid are asked of the native model by name on every read, so nothing is
 * cached. Subclasses add cleanup actions through RegisterPropertyDestroyer. Dispose(true) runs
 * them, resets the connection, then disposes the observer handle and the connection handle in that
 * order, each step guarded by its own finally. InitializeCollection lets a subclass wrap a native
 * collection in a StringValueCollection held in one of its own fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cnc.Tool.Applets.Observable;

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class ValidatingNativeViewModel : global::ManagedUI.Interop.IViewModelBase, global::System.IDisposable
	{
		public static string IsInvalidPropertyName;

		public static string ErrorSeverity;

		public static string WarningSeverity;

		public static string InformationSeverity;

		/// <summary>
		/// Holds the native connection and observes it: each change of a host value is raised under
		/// its name.
		/// </summary>
		protected unsafe ValidatingNativeViewModel(IConnection* model)
		{
			this.m_spNativeModel = new global::NativeModelHandle4(model);
			// Binding the delegate to the virtual RaisePropertyChanged sends the observer's
			// callbacks to any override.
			this.m_spModelObserver = new global::ModelObserverHandle4(global::Module1.Observe<global::System.IntPtr>(model, this.RaisePropertyChanged));
			// Stores the connection address again, reinterpreted as the proxy interface, without
			// any copy.
			this.m_pModelProxy = (global::IObservableModelProxy*)model;
		}

		private void __nativeFinalizerBody()
		{
		}

		/// <summary>
		/// Releases every registered property, then lets go of the native connection.
		/// </summary>
		private void __managedFinalizerBody()
		{
			// Cleared before the call, so a re-entrant or repeated disposal finds null and skips
			// the destroyers.
			global::System.Action propertyDestroyer = this.m_PropertyDestroyer;
			this.m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			this.m_spNativeModel.reset();
			this.m_IsDisposed = true;
		}

		public virtual event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			// The lock on this instance keeps concurrent add and remove calls from losing each
			// other's update.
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
			// Copied to a local so a concurrent unsubscribe cannot null the field between the
			// check and the call.
			global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.m_PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(value0, value1);
			}
		}

		public virtual void RaisePropertyChanged(string propertyName)
		{
			this.raise_PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		public unsafe virtual bool HasErrors
		{
			// Evaluated on every get from the native "HasErrors" value; U1 marshals the bool as
			// one byte.
			[return: MarshalAs(UnmanagedType.U1)]
			get { return global::NativeHost.Native.Of(this.RawNativeModel).Get<bool>("HasErrors"); }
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

		public void RaiseErrorsChanged(string propertyName)
		{
			this.raise_ErrorsChanged(this, new global::System.ComponentModel.DataErrorsChangedEventArgs(propertyName));
		}

		public unsafe bool IsInvalid
		{
			// Read fresh from the native "IsInvalid" value on each access, the same way as
			// HasErrors.
			[return: MarshalAs(UnmanagedType.U1)]
			get { return global::NativeHost.Native.Of(this.RawNativeModel).Get<bool>("IsInvalid"); }
		}

		[Browsable(false)]
		public unsafe IConnection* RawNativeModel
		{
			get
			{
				// KeepAlive keeps this object, and so its handle, reachable until the pointer has
				// been read.
				IConnection* result = this.m_spNativeModel.GetConnection();
				global::System.GC.KeepAlive(this);
				return result;
			}
		}

		protected void RegisterPropertyDestroyer(global::System.Action destroyer)
		{
			// Adds the action only if it is not already in the invocation list, using delegate
			// equality (same target and method). For example, registering one destroyer twice
			// leaves a single entry, so disposal runs it once. A null field takes the first
			// branch, and Combine then returns the action itself.
			if ((global::System.MulticastDelegate)this.m_PropertyDestroyer == (global::System.MulticastDelegate)null || global::System.Array.LastIndexOf<global::System.Delegate>(((global::System.MulticastDelegate)this.m_PropertyDestroyer).GetInvocationList(), destroyer) == -1)
			{
				this.m_PropertyDestroyer = (global::System.Action)global::System.Delegate.Combine(this.m_PropertyDestroyer, destroyer);
			}
			global::System.GC.KeepAlive(this);
		}

		protected unsafe void InitializeCollection(ref global::ManagedUI.Interop.StringValueCollection field, global::NativeWord48* collection)
		{
			// Writing through ref sets the caller's own field; the collection pointer is
			// reinterpreted as the wrapper's pointer type without conversion.
			field = new global::ManagedUI.Interop.StringValueCollection((global::NativeStub77*)collection);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// Only true releases anything. The finally blocks make the observer handle and then
			// the connection handle be disposed even if cleanup throws.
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

		protected readonly global::NativeModelHandle4 m_spNativeModel;

		protected unsafe global::IObservableModelProxy* m_pModelProxy;

		protected bool m_InPropertyDestroyer;

		private readonly global::ModelObserverHandle4 m_spModelObserver;

		private bool m_IsDisposed;

		private global::System.Action m_PropertyDestroyer;
	}
}
