/*
 * Binds a details pane to native parameters. The constructor wraps the parameter pointer in a
 * handle and hooks an observer that raises each host change as PropertyChanged under its name.
 * Errors follow INotifyDataErrorInfo only in part: HasErrors is the host's value and GetErrors
 * lists none. On disposal the command destroyer and then each property destroyer are called with
 * null, the native handle is reset, and then the observer handle and the native handle are
 * disposed.
 */
using ManagedUI.Interop;
using PelroLin.Interop;
using Standard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.IsolatedStorage;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Input;
namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class MillDetailsPaneViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
	{
		private PropertyChangedEventHandler m_PropertyChangedHandler;

		private EventHandler<DataErrorsChangedEventArgs> m_ErrorsChangedHandler;

		protected readonly global::MillDetailsPaneHandle m_spNativeModel;

		private readonly global::ModelObserverImplHandle m_spModelObserverImpl;

		private bool m_IsDisposed;

		private Action<ICommand> m_CommandDestroyer;

		/// <summary>
		/// Kept as plain delegates so setters of different parameter types share one list; they are
		/// called through DynamicInvoke.
		/// </summary>
		private readonly List<Delegate> m_PropertyDestroyers;

		/// <summary>
		/// Holds the native parameters and observes them: each change of a host value is raised
		/// under its name.
		/// </summary>
		protected unsafe MillDetailsPaneViewModelBase(global::IMillDetailsPaneParameters* model)
		{
			m_spNativeModel = new global::MillDetailsPaneHandle(model);
			m_spModelObserverImpl = new global::ModelObserverImplHandle(global::Module1.Observe<NativeModelProxy>(model, RaisePropertyChanged));
			m_PropertyDestroyers = new List<Delegate>();
		}

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			// Synchronized locks on this instance, so adds and removes from several threads do not
			// lose handlers; GC.KeepAlive keeps the object reachable until the change is stored.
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
		protected virtual void raise_PropertyChanged([In] object sender, [In] PropertyChangedEventArgs e)
		{
			// The handler is copied first, so a handler removed on another thread after the null
			// check is still not null when called.
			PropertyChangedEventHandler handler = m_PropertyChangedHandler;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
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
		protected virtual void raise_ErrorsChanged([In] object sender, [In] DataErrorsChangedEventArgs e)
		{
			EventHandler<DataErrorsChangedEventArgs> handler = m_ErrorsChangedHandler;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		public void RaiseErrorsChanged(string propertyName)
		{
			raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}

		/// <summary>
		/// The host's verdict on the whole pane; no errors are listed per property.
		/// </summary>
		public unsafe bool HasErrors
		{
			get
			{
				// Read anew from the host on each get, not cached.
				return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors");
			}
		}

		public System.Collections.IEnumerable GetErrors(string propertyName)
		{
			return Array.Empty<object>();
		}

		public unsafe global::IMillDetailsPaneParameters* RawNativeModel
		{
			get
			{
				global::MillDetailsPaneHandle ptr = m_spNativeModel;
				global::IMillDetailsPaneParameters* result = ptr.GetReference();
				GC.KeepAlive(this);
				return result;
			}
		}

		private void ReleaseManagedResources()
		{
			if (m_CommandDestroyer != null)
			{
				m_CommandDestroyer(null);
				m_CommandDestroyer = null;
			}
			using (List<Delegate>.Enumerator enumerator = m_PropertyDestroyers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					// Each setter gets a single null argument, which clears its property; a setter
					// added twice runs twice, since the Add methods do not check for duplicates.
					enumerator.Current.DynamicInvoke(new object[]
					{
						null
					});
				}
			}
			// Only reset here; the handle itself is disposed later in Dispose, after the observer.
			m_spNativeModel.reset();
			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
		}

		protected void AddDoublePropertyDestroyer([In] Action<EditableDoubleViewModel> setter)
		{
			// The setter is stored, not called; it runs when the view model is disposed.
			m_PropertyDestroyers.Add((Delegate)(object)setter);
			GC.KeepAlive(this);
		}

		protected void AddStringPropertyDestroyer([In] Action<EditableStringViewModel> setter)
		{
			m_PropertyDestroyers.Add((Delegate)(object)setter);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([In] [MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseManagedResources();
					// The finally blocks still run after this return, so both handles are disposed
					// whether or not ReleaseManagedResources throws.
					return;
				}
				finally
				{
					try
					{
						m_spModelObserverImpl.Dispose();
					}
					finally
					{
						// Nested finally: the native handle is disposed even if disposing the
						// observer throws.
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
	}
}
