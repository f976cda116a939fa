/*
 * Binds a native corner-treatment model to a managed view model that raises change and error
 * events. Two sealed handles each own a native block that Module1.Block builds around a host
 * pointer, and each frees that block through Module1.Free when disposed. CornerTreatmentModelBase
 * wraps the host model in one handle and reads host values by name. It keeps the other handle for
 * an observer that calls RaisePropertyChanged. Derived classes register destroyers for their own
 * properties. Disposal runs those destroyers, resets the native model, then disposes the observer
 * handle before the model handle.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using static Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner;

#region Class CornerTreatmentModelHandle

public sealed partial class CornerTreatmentModelHandle : IDisposable
{
	/// <summary>
	/// Block owned by this handle. Its first pointer-sized slot holds the host model pointer that
	/// both accessors read.
	/// </summary>
	private unsafe NativeLayouts.NativeCornerTreatmentModel* pPtr;

	/// <summary>
	/// Reads the model pointer from the start of the block, so the block must still be allocated;
	/// do not call this after Dispose.
	/// </summary>
	public unsafe IEditableCornerTreatment* GetNativeModel()
	{
		return *(IEditableCornerTreatment**)pPtr;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe IEditableCornerTreatment* op_MemberSelection()
	{
		return *(IEditableCornerTreatment**)pPtr;
	}

	public unsafe void reset()
	{
		// Passes the block to native code to reset what it holds. pPtr is not cleared here; only
		// Dispose frees the block.
		NativeMethods.ResetCornerTreatmentModel(pPtr);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			DestroyNative();
		}
		else
		{
			FinalizeNative();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Allocates the block around p, and the handle owns it from here on.
	/// </summary>
	public unsafe CornerTreatmentModelHandle(IEditableCornerTreatment* p) => pPtr = Module1.Block<NativeLayouts.NativeCornerTreatmentModel>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

#endregion

#region Class ModelObserverHandle

public sealed partial class ModelObserverHandle : IDisposable
{
	private unsafe NativeLayouts.Block16Int044* pPtr;

	public unsafe void reset()
	{
		NativeMethods.ResetModelObserver(pPtr);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			DestroyNative();
		}
		else
		{
			FinalizeNative();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public unsafe ModelObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int044>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

#endregion

namespace ManagedUI.Interop
{
	#region Class ObservableModelBase
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class CornerTreatmentModelBase : IViewModelBase, IDisposable
	{
		#region STATIC
		public static string IsInvalidPropertyName;

		public static string ErrorSeverity;
		public static string WarningSeverity;
		public static string InformationSeverity;
		#endregion

		#region FIELDS

		/// <summary>
		/// Owns the host model block. RawNativeModel reads through it, so it must outlive every
		/// host read.
		/// </summary>
		protected readonly CornerTreatmentModelHandle m_spNativeModel;
		/// <summary>
		/// The same host pointer seen as the observable proxy. It is not owned or freed by this
		/// class.
		/// </summary>
		protected unsafe IObservableModelProxy* m_pModelProxy = null;
		/// <summary>
		/// Set by derived property destroyers while they tear down a property.
		/// </summary>
		protected bool m_InPropertyDestroyer = false;

		/// <summary>
		/// Keeps the observer whose callback turns host change names into PropertyChanged.
		/// </summary>
		private readonly ModelObserverHandle m_spModelObserver;
		private bool m_IsDisposed = false;
		/// <summary>
		/// Multicast chain of per-property destroyers. RegisterPropertyDestroyer adds each one at
		/// most once.
		/// </summary>
		private Action m_PropertyDestroyer = null;

		#endregion

		#region EVENTS

		private PropertyChangedEventHandler PropertyChangedEvent;
		public virtual event PropertyChangedEventHandler PropertyChanged 
		{
			// Synchronized accessors lock on the instance, so concurrent subscribes and
			// unsubscribes do not lose a handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				PropertyChangedEvent = (PropertyChangedEventHandler)System.Delegate.Combine(PropertyChangedEvent, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				PropertyChangedEvent = (PropertyChangedEventHandler)System.Delegate.Remove(PropertyChangedEvent, value);
			}
		}
		protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
		{
			// Copied first, so a handler removed on another thread between the test and the call
			// cannot leave a null to invoke.
			var evt = PropertyChangedEvent;
			if (evt != null) { evt(value0, value1); };
		}
		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		private EventHandler<DataErrorsChangedEventArgs> ErrorsChangedEvent;
		public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				ErrorsChangedEvent = (EventHandler<DataErrorsChangedEventArgs>)System.Delegate.Combine(ErrorsChangedEvent, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				ErrorsChangedEvent = (EventHandler<DataErrorsChangedEventArgs>)System.Delegate.Remove(ErrorsChangedEvent, value);
			}
		}
		protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
		{
			var evt = ErrorsChangedEvent;
			if (evt != null) { evt(value0, value1); };
		}
		public void RaiseErrorsChanged(string propertyName)
		{
			raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}
		#endregion

		#region PROPERTIES
		/// <summary>
		/// Read from the host by property name on every access; nothing is cached.
		/// </summary>
		public unsafe virtual bool HasErrors { get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); } }

		public unsafe bool IsInvalid { get { return global::NativeHost.Native.Of(RawNativeModel).Get<bool>("IsInvalid"); } }

		[Browsable(false)]
		unsafe public IEditableCornerTreatment* RawNativeModel
		{
			get { return m_spNativeModel.GetNativeModel(); }
		}
		#endregion

		#region METHODS
		/// <summary>
		/// Holds the native corner treatment and observes it: each change of a host value is raised
		/// under its name.
		/// </summary>
		protected unsafe CornerTreatmentModelBase(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableCornerTreatment* model)
		{
			m_spNativeModel = new global::CornerTreatmentModelHandle(model);
			// Observe is given RaisePropertyChanged, so each host change comes back as
			// PropertyChanged carrying the host's name.
			m_spModelObserver = new global::ModelObserverHandle(global::Module1.Observe<global::System.IntPtr>(model, RaisePropertyChanged));
			m_pModelProxy = (global::IObservableModelProxy*)model;
		}

		/// <summary>
		/// Releases every registered property, then lets go of the native corner treatment.
		/// </summary>
		private void DestroyMembers()
		{
			// The field is cleared before the chain runs, so a second or re-entrant call finds
			// nothing to invoke.
			Action propertyDestroyer = m_PropertyDestroyer;
			m_PropertyDestroyer = null;
			propertyDestroyer?.Invoke();
			// Runs after the destroyers, because their PropertyChanged handlers can still read
			// host values.
			m_spNativeModel.reset();
			m_IsDisposed = true;
		}

		protected void RegisterPropertyDestroyer(Action destroyer)
		{
			// Delegate equality matches both target and method, so the same instance method
			// registered twice is ignored. For example, registering A then A gives a chain of one,
			// while A then B gives a chain of two that run in that order.
			if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
			{
				m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
			}
		}


		#region IDisposable Members
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Nested finally blocks make the observer handle and then the model handle dispose
			// even if a destroyer throws. Dispose(false) does nothing here.
			if (disposing)
			{
				try
				{
					DestroyMembers();
				}
				finally
				{
					try
					{
						var sptrModelObserver = m_spModelObserver;
						sptrModelObserver.Dispose();
					}
					finally
					{
						var sptrNativeModel = m_spNativeModel;
						sptrNativeModel.Dispose();
					}
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
		#endregion
	}
	#endregion
}
