/*
 * Base for view models over a native designer object. The constructor holds the designer through a
 * handle and creates an observer that calls RaisePropertyChanged with the name of each value the
 * host changes. HasErrors and IsInvalid are read from the host by name on every get. Subclasses
 * register destroyer actions for the members they own. An explicit Dispose runs that chain once,
 * then resets the designer handle and disposes the observer and the handle, in that order.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class ViewModelBase : IViewModelBase, IDisposable
	{
		public static string IsInvalidPropertyName;

		public static string ErrorSeverity;

		public static string WarningSeverity;

		public static string InformationSeverity;

		/// <summary>
		/// Listener list behind PropertyChanged; the add and remove accessors are synchronized on
		/// this instance, so concurrent subscribe and unsubscribe calls do not overwrite each
		/// other.
		/// </summary>
		private PropertyChangedEventHandler m_PropertyChanged;

		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChanged;

		protected readonly NativeModelHandle6 m_spNativeModel;

		protected unsafe IObservableModelProxy* m_pModelProxy;

		protected bool m_InPropertyDestroyer;

		private readonly NativeModelObserverHolder m_spModelObserver;

		private bool m_IsDisposed;

		private Action m_PropertyDestroyer;

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_PropertyChanged = (PropertyChangedEventHandler)System.Delegate.Combine(m_PropertyChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_PropertyChanged = (PropertyChangedEventHandler)System.Delegate.Remove(m_PropertyChanged, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			// The field is read once; with no listeners it is null and nothing is raised.
			this.m_PropertyChanged?.Invoke(sender, args);
		}

		/// <summary>
		/// Also the callback given to the host observer in the constructor, so host changes are
		/// raised through this method.
		/// </summary>
		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public unsafe virtual bool HasErrors
		{
			// Not cached: each read asks the host for its current HasErrors value through
			// RawNativeModel.
			[return: MarshalAs(UnmanagedType.U1)]
			get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
		}

		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)System.Delegate.Combine(m_ErrorsChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ErrorsChanged = (EventHandler<DataErrorsChangedEventArgs>)System.Delegate.Remove(m_ErrorsChanged, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs args)
		{
			this.m_ErrorsChanged?.Invoke(sender, args);
		}

		public void RaiseErrorsChanged(string propertyName)
		{
			raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}

		public unsafe bool IsInvalid
		{
			// Read fresh from the host on every get, like HasErrors.
			[return: MarshalAs(UnmanagedType.U1)]
			get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); }
		}

		[Browsable(false)]
		public unsafe Cnc.Tool.Applets.LatheCenterDesigner.Observable.IDesigner* RawNativeModel
		{
			get
			{
				// GC.KeepAlive keeps this object reachable until the pointer has been read from
				// the handle.
				Cnc.Tool.Applets.LatheCenterDesigner.Observable.IDesigner* result = m_spNativeModel.GetPointer();
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// Holds the native designer and observes it: each change of a host value is raised under
		/// its name.
		/// </summary>
		protected unsafe ViewModelBase(Cnc.Tool.Applets.LatheCenterDesigner.Observable.IDesigner* model)
		{
			m_spNativeModel = new NativeModelHandle6(model);
			// Each host change arrives here as a property name passed to RaisePropertyChanged.
			m_spModelObserver = new NativeModelObserverHolder(Module1.Observe<IntPtr>(model, RaisePropertyChanged));
			// The proxy pointer is the same designer pointer, viewed as IObservableModelProxy.
			m_pModelProxy = (IObservableModelProxy*)model;
		}

		/// <summary>
		/// Releases every registered property, then lets go of the native designer.
		/// </summary>
		private void OnDisposing()
		{
			// The chain is taken and cleared before it runs, so a second call finds null and runs
			// nothing. The actions run in registration order, and one that throws stops those
			// after it.
			Action propertyDestroyer = m_PropertyDestroyer;
			m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			// The designer handle is reset only after the destroyer chain has run.
			m_spNativeModel.reset();
			m_IsDisposed = true;
		}

		protected void RegisterPropertyDestroyer(Action destroyer)
		{
			// A destroyer already in the chain is not added again. Delegates for the same method
			// on the same object compare equal, so registering A, B, A leaves the chain A, B.
			if (m_PropertyDestroyer == null || System.Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
			{
				m_PropertyDestroyer = (Action)System.Delegate.Combine(m_PropertyDestroyer, destroyer);
			}
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only an explicit dispose releases anything here. The nested finally blocks dispose
			// the observer and then the designer handle even if a destroyer throws.
			if (disposing)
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

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
