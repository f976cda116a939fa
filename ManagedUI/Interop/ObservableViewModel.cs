/*
 * Wraps a native editable point style for data binding. The constructor keeps the model in a
 * handle and passes RaisePropertyChanged to Module1.Observe, so host changes reach PropertyChanged
 * under the host's property names. HasErrors, IsInvalid and RawNativeModel read through the handle
 * on every call instead of caching. Derived properties register destroyer delegates. Dispose runs
 * these destroyers once, then resets the model, then disposes the observer handle and the model
 * handle.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class ObservableViewModel : IViewModelBase, IDisposable
	{
		public static string IsInvalidPropertyName;

		protected readonly NativeModelHandle5 m_spNativeModel;

		protected unsafe IObservableModelProxy* m_pModelProxy;

		public static string ErrorSeverity;

		public static string WarningSeverity;

		public static string InformationSeverity;

		private PropertyChangedEventHandler m_PropertyChangedHandler;

		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;

		protected bool m_InPropertyDestroyer;

		private readonly ModelObserverHandle5 m_spModelObserver;

		private bool m_IsDisposed;

		private Action m_PropertyDestroyer;

		private void DisposeUnmanaged()
		{
		}

		/// <summary>
		/// Add and remove lock on this instance, and Delegate.Combine and Delegate.Remove build a
		/// new delegate each time, so a raise that has copied the field keeps a consistent list.
		/// </summary>
		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChangedHandler, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
		{
			// The field is copied first, so a handler removed on another thread between the null
			// check and the call cannot lead to a call on null.
			PropertyChangedEventHandler propertyChangedEventHandler = m_PropertyChangedHandler;
			if (propertyChangedEventHandler != null)
			{
				propertyChangedEventHandler(value0, value1);
			}
		}

		/// <summary>
		/// The model observer also gets this method in the constructor, so host changes and the
		/// derived destroyers both raise through here.
		/// </summary>
		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// The value is read from the host under HasErrors on each access, so it is never stale but
		/// costs a host lookup every time.
		/// </summary>
		public unsafe virtual bool HasErrors
		{
			[return: MarshalAs(UnmanagedType.U1)] get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
		}

		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ErrorsChangedHandler = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(m_ErrorsChangedHandler, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
		{
			EventHandler<DataErrorsChangedEventArgs> eventHandler = m_ErrorsChangedHandler;
			if (eventHandler != null)
			{
				eventHandler(value0, value1);
			}
		}

		public void RaiseErrorsChanged(string propertyName)
		{
			raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}

		public unsafe bool IsInvalid
		{
			[return: MarshalAs(UnmanagedType.U1)] get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
		}

		[Browsable(false)]
		public unsafe Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle* RawNativeModel
		{
			get
			{
				Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle* result = m_spNativeModel.GetNativePointer();
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Holds the native point style and observes it: each change of a host value is raised under
		/// its name.
		/// </summary>
		protected unsafe ObservableViewModel(Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle* model)
		{
			// The handle is created before the observer, so the model is already held when the
			// observer can call back. m_pModelProxy is the same pointer viewed as the proxy
			// interface.
			m_spNativeModel = new NativeModelHandle5(model);
			m_spModelObserver = new ModelObserverHandle5(Module1.Observe<IntPtr>(model, RaisePropertyChanged));
			m_pModelProxy = (global::IObservableModelProxy*)model;
		}

		/// <summary>
		/// Releases every registered property, then lets go of the native point style.
		/// </summary>
		private void OnDisposing()
		{
			// The field is cleared before the destroyers run. A second call therefore runs
			// nothing, and a destroyer that registers another one adds it to a new list.
			// Destroyers run before the reset, so their PropertyChanged calls still see the model.
			Action propertyDestroyer = m_PropertyDestroyer;
			m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			m_spNativeModel.reset();
			m_IsDisposed = true;
		}

		protected void RegisterPropertyDestroyer(Action destroyer)
		{
			// A destroyer equal to one already in the list (same target and method) is skipped.
			// Registering DestroyAssignValueCommandProperty twice for one object leaves one entry,
			// so it runs once.
			if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
			{
				m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
			}
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// When A_0 is true, the nested finally blocks dispose the observer handle and then the
			// model handle even if an earlier step throws. When it is false, only DisposeUnmanaged
			// runs.
			if (A_0)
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
			else
			{
				DisposeUnmanaged();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
