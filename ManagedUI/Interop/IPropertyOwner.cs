/*
 * Gives view models that wrap a native importer their change and error-change events, and ties the
 * native handles' lifetime to Dispose. The constructor wraps the importer pointer in a
 * ToolImporterHandle and passes RaisePropertyChanged to Module1.Observe, keeping the result in a
 * ToolItemCollectionHandle, so every name that observation reports is raised as PropertyChanged.
 * Derived types queue cleanup through RegisterPropertyDestroyer. Dispose(true) runs those
 * destroyers, resets the importer handle, then disposes the observer and the importer handle in
 * that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup.Primitives;
using System.Windows.Threading;
using ManagedUI.Interop;

namespace ManagedUI.Interop
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public unsafe partial class IPropertyOwner : IViewModelBase, IDisposable
	{
		public static String IsInvalidPropertyName;
		public static String ErrorSeverity;
		public static String WarningSeverity;
		public static String InformationSeverity;
		
		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			// Synchronized locks on this instance, so concurrent add and remove calls cannot lose
			// a subscriber while the field is replaced by the new delegate that Combine returns.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				aduj = (PropertyChangedEventHandler)Delegate.Combine(aduj, value);
				GC.KeepAlive(this);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				aduj = (PropertyChangedEventHandler)Delegate.Remove(aduj, value);
				GC.KeepAlive(this);
			}
		}
		
		[SpecialName]
		protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
		{
			// Handlers are invoked from a local copy, so a handler removed on another thread after
			// this read still runs, and the field going null between the check and the call cannot
			// throw.
			PropertyChangedEventHandler eventDelegate = aduj;
			if (eventDelegate != null)
			{
				eventDelegate(value0, value1);
			}
		}
		
		public virtual void RaisePropertyChanged(String propertyName)
		{
			this.raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		
		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				aduk = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Combine(aduk, value);
				GC.KeepAlive(this);
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				aduk = (EventHandler<DataErrorsChangedEventArgs>)Delegate.Remove(aduk, value);
				GC.KeepAlive(this);
			}
		}
		
		[SpecialName]
		protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
		{
			EventHandler<DataErrorsChangedEventArgs> eventDelegate = aduk;
			if (eventDelegate != null)
			{
				eventDelegate(value0, value1);
			}
		}
		
		public void RaiseErrorsChanged(String propertyName)
		{
			this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}
		
		/// <summary>
		/// Holds the native importer and observes it: each change of a host value is raised under
		/// its name.
		/// </summary>
		protected IPropertyOwner(global::IToolImporter* model)
		{
			m_spNativeModel = new global::ToolImporterHandle(model);
			// The observer is created from the same raw pointer as the importer handle, and its
			// callback raises events with this object as sender.
			m_spModelObserver = new global::ToolItemCollectionHandle(global::Module1.Observe<IntPtr>(model, RaisePropertyChanged));
			m_pModelProxy = (global::IObservableModelProxy*)model;
		}
		
		/// <summary>
		/// Releases every registered property, then lets go of the native importer.
		/// </summary>
		private void DisposeManagedResources()
		{
			// The field is cleared before the destroyers run, so a repeated Dispose call finds
			// null and runs none of them a second time.
			Action propertyDestroyer = m_PropertyDestroyer;
			m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			m_spNativeModel.reset();
			m_IsDisposed = true;
		}
		
		[Browsable(false)]
		public global::IToolImporter* RawNativeModel
		{
			get
			{
				// KeepAlive stops this owner, and with it the handle, from being finalized while
				// the pointer is being read.
				global::IToolImporter* retVal = m_spNativeModel.GetToolImporter();
				GC.KeepAlive(this);
				return retVal;
			}
		}
		
		protected void RegisterPropertyDestroyer(Action destroyer)
		{
			// The same delegate, meaning the same method on the same target, is added only once;
			// registering it twice still yields a single call at disposal.
			if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), (object)destroyer) == -1)
			{
				m_PropertyDestroyer = (Action)Delegate.Combine((Delegate)m_PropertyDestroyer, (Delegate)destroyer);
			}
			GC.KeepAlive(this);
		}
		
		protected void InitializeProxyField(ref ToolItemRecordProxy proxyField, global::IToolItemRecordCollection* collection, ToolItemRecordProxy.ProxyWrapping wrapping, int size)
		{
			// The caller's field is replaced through the ref parameter, with the collection
			// pointer cast to the stub type the proxy takes.
			proxyField = new ToolItemRecordProxy((global::NativeStub80*)collection, wrapping, size);
		}
		
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// With disposing false nothing is released at this level.
			if (disposing)
			{
				// The nested finally blocks ensure that a throwing destroyer still lets the
				// observer be disposed, and a throwing observer still lets the importer handle be
				// disposed.
				try
				{
					DisposeManagedResources();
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
		/// <summary>
		/// aduj holds the PropertyChanged subscribers and aduk the ErrorsChanged subscribers.
		/// </summary>
		private PropertyChangedEventHandler aduj;
		private EventHandler<DataErrorsChangedEventArgs> aduk;
		protected readonly global::ToolImporterHandle m_spNativeModel;
		protected global::IObservableModelProxy* m_pModelProxy;
		protected bool m_InPropertyDestroyer;
		private readonly global::ToolItemCollectionHandle m_spModelObserver;
		private bool m_IsDisposed;
		private Action m_PropertyDestroyer;
	}
}
