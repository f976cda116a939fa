using System.Xml.Serialization;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Permissions;
using ManagedUI.Interop;
using NativeLayouts;

namespace ManagedUI.Interop
{
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public unsafe partial class SelectInsertDefinitionViewModelBase : IViewModelBase, IDisposable
	{
		/// <summary>
		/// Property name used to flag the model as invalid in change and error notifications.
		/// </summary>
		public static string IsInvalidPropertyName = "IsInvalid";

		/// <summary>
		/// The metadata key string for the error list SeverityIconType value (see Severity Key remarks)
		/// </summary>
		public static string ErrorSeverity = "Error";

		/// <summary>
		/// The metadata key string for the error list SeverityIconType value (see Severity Key remarks)
		/// </summary>
		public static string WarningSeverity = "Warning";

		/// <summary>
		/// The metadata key string for the error list SeverityIconType value (see Severity Key remarks)
		/// </summary>
		public static string InformationSeverity = "Information";

		/// <summary>
		/// The event that is fired when the value of a property has changed.
		/// </summary>
		private System.ComponentModel.PropertyChangedEventHandler m_PropertyChangedEventHandler;
		/// <summary>
		/// Event that is raised when the error messages for a particular property has changed.
		/// </summary>
		private System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> m_ErrorsChangedEventHandler;
		/// <summary>
		/// Owns the native manager; disposed last, after the observer, so observer teardown can
		/// still reach the model.
		/// </summary>
		protected readonly global::NativeSelectInsertDefinitionHandle m_spNativeModel;
		protected unsafe global::IObservableModelProxy* m_pModelProxy;
		protected bool m_InPropertyDestroyer;
		/// <summary>
		/// Observer that forwards native model changes to this wrapper.
		/// </summary>
		private readonly global::NativeSelectInsertDefinitionObserver m_spModelObserver;
		private bool m_IsDisposed;
		private Action m_PropertyDestroyer;

		/// <summary>
		/// If a property value has changed, the property changed event will be raised to
		/// handle the change.
		/// </summary>
		public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
		{
			// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
			// do not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				try
				{
					m_PropertyChangedEventHandler += value;
				}
				finally
				{
					// Keeps the wrapper alive until the call ends, so its finalizer cannot run
					// while native memory is still in use.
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
			// The handler is copied first so a concurrent unsubscribe cannot make it null between
			// the check and the call.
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
		/// Returns the implicitly wrapped native code object instance
		/// raw pointers for the calls to the native code DLL.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public unsafe global::ISelectInsertDefinitionManager* RawNativeModel
		{
			// KeepAlive stops the wrapper from being collected while the raw pointer is being read
			// from native memory.
			get { try { return m_spNativeModel.GetManager(); } finally { GC.KeepAlive(this); } }
		}
		/// <summary>
		/// Adds a destroyer only if it is not already in the invocation list, so each property is
		/// torn down once at most.
		/// </summary>
		protected void RegisterPropertyDestroyer(Action destroyer)
		{
			if ((m_PropertyDestroyer == null) || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
			{
				m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
			}
		}

		protected unsafe void AssignToolAssemblyTreeItemReferences(ref ToolAssemblyTreeItemReferenceCollection @field, global::IToolAssemblyTreeItemReferenceCollection* collection)
		{
			// Creates a new wrapper on each call; whatever the field held before is overwritten,
			// not disposed.
			@field = new ToolAssemblyTreeItemReferenceCollection((global::NativeStub78*)collection);
		}

		/// <summary>
		/// Nested finally blocks release the observer and the model even if releasing wrapper
		/// resources throws.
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

public sealed partial class NativeSelectInsertDefinitionHandle : IDisposable
{
	private unsafe NativeSelectInsertDefinitionData* pPtr;

	/// <summary>
	/// The handle's storage holds the manager pointer in its first slot; this reads that slot.
	/// </summary>
	public unsafe global::ISelectInsertDefinitionManager* GetManager()
	{
		return *(global::ISelectInsertDefinitionManager**)pPtr;
	}

	public unsafe global::ISelectInsertDefinitionManager* op_MemberSelection()
	{
		return *(global::ISelectInsertDefinitionManager**)pPtr;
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
}

public sealed partial class NativeSelectInsertDefinitionObserver : IDisposable
{
	private unsafe Block16Int075* pPtr;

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
}
