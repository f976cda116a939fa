using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using ManagedUI.Interop;
using NativeLayouts;

namespace ManagedUI.Interop
{
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public unsafe partial class ToolAssemblyRecordViewModelBase : IViewModelBase, IDisposable
	{
		/// <summary>
		/// Unlike the other base class, these keys are not initialized here and stay null unless
		/// set elsewhere.
		/// </summary>
		public static string IsInvalidPropertyName;

		/// <summary>
		/// The metadata key string for the error list SeverityIconType value (see Severity Key remarks)
		/// </summary>
		public static string ErrorSeverity;

		/// <summary>
		/// The metadata key string for the error list SeverityIconType value (see Severity Key remarks)
		/// </summary>
		public static string WarningSeverity;

		/// <summary>
		/// The metadata key string for the error list SeverityIconType value (see Severity Key remarks)
		/// </summary>
		public static string InformationSeverity;

		/// <summary>
		/// The event that is fired when the value of a property has changed.
		/// </summary>
		private System.ComponentModel.PropertyChangedEventHandler m_PropertyChangedEventHandler;
		/// <summary>
		/// Event that is raised when the error messages for a particular property has changed.
		/// </summary>
		private System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> m_ErrorsChangedEventHandler;
		/// <summary>
		/// Owns the native record; disposed after the observer so the observer can detach from a
		/// live record.
		/// </summary>
		protected readonly global::NativeToolAssemblyRecordHandle m_spNativeModel;
		protected unsafe global::IObservableModelProxy* m_pModelProxy;
		protected bool m_InPropertyDestroyer;
		private readonly global::NativeToolAssemblyRecordObserver m_spModelObserver;
		private bool m_IsDisposed;
		private Action m_PropertyDestroyer;

		/// <summary>
		/// If a property value has changed, the property changed event will be raised to
		/// handle the change.
		/// </summary>
		public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			// Locks on the instance so handler lists are changed by one thread at a time.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				try
				{
					m_PropertyChangedEventHandler += value;
				}
				finally
				{
					// Keeps this wrapper reachable until the handler list update has finished.
					GC.KeepAlive(this);
				}
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				try
				{
					m_PropertyChangedEventHandler -= value;
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}
		protected virtual void raise_PropertyChanged(object value0, System.ComponentModel.PropertyChangedEventArgs value1)
		{
			// A local copy keeps the invocation safe if a handler unsubscribes during the call.
			System.ComponentModel.PropertyChangedEventHandler evt = m_PropertyChangedEventHandler;
			if (evt != null)
			{
				evt(value0, value1); //lint !e534
			}
		}
		/// <summary>
		/// If a property value has changed, the property changed event will be raised to
		/// handle the change.
		/// </summary>
		/// <param name="propertyName">The property that has changed.</param>
		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Event that is raised when the error messages for a particular property has changed.
		/// </summary>
		public virtual event System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				try
				{
					m_ErrorsChangedEventHandler += value;
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				try
				{
					m_ErrorsChangedEventHandler -= value;
				}
				finally
				{
					GC.KeepAlive(this);
				}
			}
		}

		protected virtual void raise_ErrorsChanged(object value0, System.ComponentModel.DataErrorsChangedEventArgs value1)
		{
			// Copies the handler before the null check for the same reason as
			// raise_PropertyChanged.
			System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> evt = m_ErrorsChangedEventHandler;
			if (evt != null)
			{
				evt(value0, value1); //lint !e534
			}
		}

		/// <summary>
		/// Raises the ErrorsChanged event for the specified property name
		/// </summary>
		public void RaiseErrorsChanged(string propertyName)
		{
			raise_ErrorsChanged(this, new System.ComponentModel.DataErrorsChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Holds the native record and observes it: each change of a host value is raised under its
		/// name.
		/// </summary>
		protected unsafe ToolAssemblyRecordViewModelBase(global::IToolAssemblyRecord* model)
		{
			m_spNativeModel = new global::NativeToolAssemblyRecordHandle(model);
			m_spModelObserver = new global::NativeToolAssemblyRecordObserver(global::Module1.Observe<global::System.IntPtr>(model, RaisePropertyChanged));
			m_pModelProxy = (global::IObservableModelProxy*)model;
		}

		/// <summary>
		/// Releases every registered property, then lets go of the native record.
		/// </summary>
		private void ReleaseWrapperResources()
		{
			Action propertyDestroyer = m_PropertyDestroyer;
			m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			m_spNativeModel.reset();
			m_IsDisposed = true;
		}

		/// <summary>
		/// Returns the implicitly wrapped native code object instance
		/// raw pointers for the calls to the native code DLL.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public unsafe global::IToolAssemblyRecord* RawNativeModel
		{
			// The pointer stays valid only while this wrapper is alive and not disposed.
			get { try { return m_spNativeModel.GetRecord(); } finally { GC.KeepAlive(this); } }
		}
		/// <summary>
		/// Duplicate registrations are ignored, so a property cannot be destroyed twice.
		/// </summary>
		protected void RegisterPropertyDestroyer(Action destroyer)
		{
			if ((m_PropertyDestroyer == null) || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
			{
				m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
			}
		}

		protected unsafe void AssignResultMessages(ref ResultMessageCollection @field, global::IResultMessageCollection* collection)
		{
			// The old collection in the field is not disposed here; callers must release it first.
			@field = new ResultMessageCollection((global::NativeStub56*)collection);
		}

		/// <summary>
		/// Cleanup runs only for explicit disposal; finalization leaves the native handles to their
		/// own finalizers.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseWrapperResources();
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
				// Do nothing yet
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

public sealed partial class NativeToolAssemblyRecordHandle : IDisposable
{
	private unsafe Block16Pub04* pPtr;

	/// <summary>
	/// Dereferences the first slot of the handle's storage, which holds the record pointer.
	/// </summary>
	public unsafe global::IToolAssemblyRecord* GetRecord()
	{
		return *(global::IToolAssemblyRecord**)pPtr;
	}

	public unsafe global::IToolAssemblyRecord* op_MemberSelection()
	{
		return *(global::IToolAssemblyRecord**)pPtr;
	}

	public unsafe void reset()
	{
		global::Module1.Reset(pPtr);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			DestroyPointer();
		}
		else
		{
			FinalizePointer();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public unsafe NativeToolAssemblyRecordHandle(global::IToolAssemblyRecord* p) => pPtr = Module1.Block<Block16Pub04>(p);
	private unsafe void DestroyPointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}

public sealed partial class NativeToolAssemblyRecordObserver : IDisposable
{
	private unsafe Block16Int086* pPtr;

	public unsafe void reset()
	{
		global::Module1.Reset(pPtr);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			DestroyPointer();
		}
		else
		{
			FinalizePointer();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public unsafe NativeToolAssemblyRecordObserver(void* p) => pPtr = Module1.Block<Block16Int086>(p);
	private unsafe void DestroyPointer() => Module1.Free(ref pPtr);
	private unsafe void FinalizePointer() => Module1.Free(ref pPtr);
}
