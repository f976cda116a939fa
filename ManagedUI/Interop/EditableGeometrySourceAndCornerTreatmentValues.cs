/*
 * Editable view models for a custom geometry source and a corner treatment, each mirroring a
 * host-side editable value. Two sealed handles own native observer blocks whose first slot is a
 * proxy that native code later detaches. Each abstract editor builds Enter and Delete commands
 * that call the host by name. It also keeps standard and recent value collections filled by
 * observers that call AddCollectionValue and RemoveCollectionValue. The assignable subclasses read
 * and write Value on the host and turn each observed list element into its Value. They also add a
 * command that parses text into the enum. Disposal detaches the observers, runs the base teardown,
 * then frees the observer blocks.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

#region Class GeometrySourceObserverHandle

public sealed partial class GeometrySourceObserverHandle : IDisposable
{
	/// <summary>
	/// Observer block. Its first pointer-sized slot holds the proxy that DestroyMembers passes to
	/// native detach.
	/// </summary>
	private unsafe NativeLayouts.Block16Int025* pPtr;

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe ManagedUI.Interop.GeometrySourceNativeProxy* op_MemberSelection()
	{
		return *(ManagedUI.Interop.GeometrySourceNativeProxy**)pPtr;
	}

	public unsafe void reset()
	{
		// Leaves pPtr set; only Dispose frees the block.
		NativeMethods.ResetGeometrySourceObserver(pPtr);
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
	/// Takes ownership of a new block built around the proxy that Module1.ObserveValues returns.
	/// </summary>
	public unsafe GeometrySourceObserverHandle(ManagedUI.Interop.GeometrySourceNativeProxy* p) => pPtr = Module1.Block<NativeLayouts.Block16Int025>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

#endregion

#region Class CornerTreatmentObserverHandle

public sealed partial class CornerTreatmentObserverHandle : IDisposable
{
	/// <summary>
	/// Same layout and use as GeometrySourceObserverHandle, but for corner-treatment values.
	/// </summary>
	private unsafe NativeLayouts.Block16Int024* pPtr;

	[System.Runtime.CompilerServices.SpecialName]
	public unsafe ManagedUI.Interop.CornerTreatmentNativeProxy* op_MemberSelection()
	{
		return *(ManagedUI.Interop.CornerTreatmentNativeProxy**)pPtr;
	}

	public unsafe void reset()
	{
		NativeMethods.ResetCornerTreatmentObserver(pPtr);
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
	/// Both disposal paths free the block through the same helper.
	/// </summary>
	public unsafe CornerTreatmentObserverHandle(ManagedUI.Interop.CornerTreatmentNativeProxy* p) => pPtr = Module1.Block<NativeLayouts.Block16Int024>(p);
	private unsafe void DestroyNative() => Module1.Free(ref pPtr);
	private unsafe void FinalizeNative() => Module1.Free(ref pPtr);
}

#endregion

namespace ManagedUI.Interop
{
	#region Class EditableGeometrySourceValue

	#pragma warning disable CA1001
	/// <summary>
	/// Shows the DebuggerDisplay string, which is the value in braces, with no quotes.
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public abstract class EditableGeometrySourceValue : CustomGeometrySourceViewModel, IDisposable
	{
		#region FIELDS

		/// <summary>
		/// Guards DestroyMembers so the observers are detached at most once.
		/// </summary>
		private bool m_IsDisposed;

		private ICommand m_EnterKeyCommand;
		private ICommand m_DeleteCommand;

		/// <summary>
		/// Backing store for the base Value. An override can bypass it.
		/// </summary>
		private PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource m_GeometrySource;

		private ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource> m_StandardValues;
		private ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource> m_RecentValues;

		/// <summary>
		/// These handles own the observer blocks. They are readonly, so only the constructor sets
		/// them.
		/// </summary>
		private readonly GeometrySourceObserverHandle m_spStandardValuesObserver;
		private readonly GeometrySourceObserverHandle m_spRecentValuesObserver;

		#endregion

		#region CONSTRUCTION

		/// <summary>
		/// Creates the editor's commands and fills its standard and recent values from the host's
		/// lists of those names; the value observers keep them in step with the host.
		/// </summary>
		protected unsafe EditableGeometrySourceValue(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableCustomGeometrySource* model)
			: base(model)
		{
			// Both command lambdas capture this host wrapper, so the commands keep calling the
			// same host model.
			global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
			m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
			// Registered so teardown clears and disposes this command. The Delete command gets no
			// destroyer.
			RegisterPropertyDestroyer(DestroyEnterKeyCommandProperty);
			m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
			// The collections must exist before the observers are made, because the observer
			// callbacks add to them.
			m_StandardValues = new ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource>();
			m_RecentValues = new ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource>();
			// The lambdas read m_StandardValues when they are called. After the StandardValues
			// setter swaps the collection, later host changes go into the new one.
			m_spStandardValuesObserver = new GeometrySourceObserverHandle(global::Module1.ObserveValues<GeometrySourceNativeProxy, NativeLayouts.NativeGeometrySourceValue>(model, "StandardValues", spValue => AddCollectionValue(m_StandardValues, spValue), spValue => RemoveCollectionValue(m_StandardValues, spValue)));
			m_spRecentValuesObserver = new GeometrySourceObserverHandle(global::Module1.ObserveValues<GeometrySourceNativeProxy, NativeLayouts.NativeGeometrySourceValue>(model, "RecentValues", spValue => AddCollectionValue(m_RecentValues, spValue), spValue => RemoveCollectionValue(m_RecentValues, spValue)));
		}

		#endregion

		#region INTERNAL METHODS

		/// <summary>
		/// Called for each element a watched host list adds or removes. The subclass decides what
		/// enters or leaves the collection.
		/// </summary>
		protected abstract unsafe void AddCollectionValue(ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource> collection, NativeLayouts.NativeGeometrySourceValue* spValue);
		protected abstract unsafe void RemoveCollectionValue(ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource> collection, NativeLayouts.NativeGeometrySourceValue* spValue);

		private unsafe void DestroyMembers()
		{
			if (m_IsDisposed)
			{
				return;
			}
			// Detach uses the proxy read out of the block, so it runs before reset.
			NativeMethods.DetachGeometrySourceObserver(m_spStandardValuesObserver.op_MemberSelection());
			m_spStandardValuesObserver.reset();

			NativeMethods.DetachGeometrySourceObserver(m_spRecentValuesObserver.op_MemberSelection());
			m_spRecentValuesObserver.reset();

			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
		}
		#endregion

		private void DestroyEnterKeyCommandProperty()
		{
			// Marks that a property teardown is in progress, for code that checks the flag.
			m_InPropertyDestroyer = true;
			ICommand commandValue = m_EnterKeyCommand;
			m_EnterKeyCommand = null;

			// Raised after the field is nulled, so bindings that re-read the property get null
			// before the old command is disposed.
			RaisePropertyChanged("EnterKeyCommand");

			(commandValue as IDisposable)?.Dispose();
		}

		[DisplayName("EnterKeyCommand")]
		[Category("EditableValue")]
		public ICommand EnterKeyCommand
		{
			get
			{
				return m_EnterKeyCommand;
			}
		}

		[DisplayName("DeleteCommand")]
		[Category("EditableValue")]
		public ICommand DeleteCommand
		{
			get
			{
				return m_DeleteCommand;
			}
		}

		/// <summary>
		/// Plain field here: setting it raises no change notification.
		/// </summary>
		[Category("EditableValue")]
		public virtual PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource Value
		{
			get
			{
				return m_GeometrySource;
			}
			set
			{
				m_GeometrySource = value;
			}
		}

		/// <summary>
		/// These flags are stored values only; nothing here ties them to the host or raises changes
		/// for them.
		/// </summary>
		[Category("EditableValue")]
		public bool IsEnabled
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public bool IsReadOnly
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public bool IsHardLocked
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public bool IsSoftLocked
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public bool HasSyntaxError
		{
			get;
			set;
		}

		[Category("EditableValue")]
		public bool HasValue
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource> StandardValues
		{
			get
			{
				return m_StandardValues;
			}
			// The setter raises no change, so bindings keep the old collection until they re-read
			// the property.
			set
			{
				m_StandardValues = value;
			}
		}

		[Category("EditableValue")]
		public bool UseRecentValues
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public bool CanRemoveRecentValues
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource> RecentValues
		{
			get
			{
				return m_RecentValues;
			}
			set
			{
				m_RecentValues = value;
			}
		}

		/// <summary>
		/// Shows the enum's name in braces; for example, Model gives {Model}.
		/// </summary>
		protected virtual string DebuggerDisplay
		{
			get
			{
				return "{" + Value.ToString() + "}";
			}
		}

		#region Overrides
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Order is: detach the observers, run the base teardown, free the recent observer
			// block, then the standard one. Each step sits in a finally, so later steps still run
			// if an earlier one throws.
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
						base.Dispose(true);
					}
					finally
					{
						try
						{
							m_spRecentValuesObserver.Dispose();
						}
						finally
						{
							try
							{
								m_spStandardValuesObserver.Dispose();
							}
							finally
							{
							}
						}
					}
				}
			}
			else
			{
				try
				{
				}
				finally
				{
					// On the finalizer path nothing is freed here; only the base is called.
					base.Dispose(false);
				}
			}
		}
		#endregion
	}
	#pragma warning restore CA1001

	#endregion

	#region AssignableGeometrySourceValue class

	/// <summary>
	/// Value here is the host's and does not use the base field.
	/// </summary>
	public class AssignableGeometrySourceValue : EditableGeometrySourceValue
	{
		#region FIELDS

		/// <summary>
		/// Separate from the base class's flag. It is set on the first disposing call.
		/// </summary>
		private bool m_IsDisposed;
		private ICommand m_AssignValueCommand;
		#endregion

		#region CONSTRUCTION
		/// <summary>
		/// Creates the assign-value command over the host's editable value.
		/// </summary>
		public unsafe AssignableGeometrySourceValue(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableCustomGeometrySource* model)
			: base(model)
		{
			// The command parameter is the enum member's name as text.
			m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnAssignValueCommand);
			RegisterPropertyDestroyer(DestroyAssignValueCommandProperty);
		}
		#endregion

		#region INTERNAL METHODS
		#endregion

		private void DestroyAssignValueCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand commandValue = m_AssignValueCommand;
			m_AssignValueCommand = null;

			RaisePropertyChanged("AssignValueCommand");

			(commandValue as IDisposable)?.Dispose();
		}

		[DisplayName("AssignValueCommand")]
		[Browsable(false)]
		public ICommand AssignValueCommand
		{
			get
			{
				return m_AssignValueCommand;
			}
		}

		/// <summary>
		/// The value is the host's, read and written under the name Value; the model observer raises its
		/// changes.
		/// </summary>
		public override unsafe PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource Value
		{
			// Read from the host on each access, so the base field and its setter are bypassed.
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource>("Value"); }
			set { global::NativeHost.Native.Of(RawNativeModel)["Value"] = value; }
		}

		/// <summary>
		/// Called by the value observers with one element of the host's list, whose value is its Value.
		/// </summary>
		protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource> collection, NativeLayouts.NativeGeometrySourceValue* spValue)
		{
			// The element block's first slot points at the host value object. Its Value is read
			// and appended, and duplicates are allowed.
			collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource>("Value"));
		}

		protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource> collection, NativeLayouts.NativeGeometrySourceValue* spValue)
		{
			// Removes the first equal entry. If the value is absent, Remove returns false and the
			// collection is unchanged.
			collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource>("Value"));
		}

		private void OnAssignValueCommand(string value)
		{
			// Enum.Parse is case-sensitive here and takes a name or a number. "Model" gives
			// CustomGeometrySource.Model, and "3" gives 3 even if no member has that value. An
			// unknown name throws ArgumentException and null throws ArgumentNullException. The
			// result is written to the host through Value.
			Value = (PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource)Enum.Parse(PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CustomGeometrySource.Model.GetType(), value);
		}

		#region Overrideden METHODS
		#pragma warning disable CA1808
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (!m_IsDisposed)
					{
						m_IsDisposed = true;
					}
				}
				finally
				{
					// The base teardown runs even on a repeated call, because this flag does not
					// guard it.
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
		#pragma warning restore CA1808
		#endregion

	}
	#endregion

	#region Class EditableCornerTreatmentValue

	#pragma warning disable CA1001
	/// <summary>
	/// Same structure as the geometry-source editor, built on CornerTreatmentModelBase and its
	/// disposal.
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public abstract class EditableCornerTreatmentValue : CornerTreatmentModelBase, IDisposable
	{
		#region FIELDS

		/// <summary>
		/// Guards DestroyMembers so the observers are detached at most once.
		/// </summary>
		private bool m_IsDisposed;

		private ICommand m_EnterKeyCommand;
		private ICommand m_DeleteCommand;

		private PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment m_CornerTreatment;

		private ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment> m_StandardValues;
		private ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment> m_RecentValues;

		private readonly CornerTreatmentObserverHandle m_spStandardValuesObserver;
		private readonly CornerTreatmentObserverHandle m_spRecentValuesObserver;

		#endregion

		#region CONSTRUCTION

		/// <summary>
		/// Creates the editor's commands and fills its standard and recent values from the host's
		/// lists of those names; the value observers keep them in step with the host.
		/// </summary>
		protected unsafe EditableCornerTreatmentValue(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableCornerTreatment* model)
			: base(model)
		{
			global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
			m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
			// Registered with CornerTreatmentModelBase, whose DestroyMembers runs it before
			// resetting the native model.
			RegisterPropertyDestroyer(DestroyEnterKeyCommandProperty);
			m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
			m_StandardValues = new ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment>();
			m_RecentValues = new ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment>();
			// The callbacks read the collection fields when called, so the fields must be set
			// first. A later setter swap redirects the updates to the new collection.
			m_spStandardValuesObserver = new CornerTreatmentObserverHandle(global::Module1.ObserveValues<CornerTreatmentNativeProxy, NativeLayouts.NativeCornerTreatmentValue>(model, "StandardValues", spValue => AddCollectionValue(m_StandardValues, spValue), spValue => RemoveCollectionValue(m_StandardValues, spValue)));
			m_spRecentValuesObserver = new CornerTreatmentObserverHandle(global::Module1.ObserveValues<CornerTreatmentNativeProxy, NativeLayouts.NativeCornerTreatmentValue>(model, "RecentValues", spValue => AddCollectionValue(m_RecentValues, spValue), spValue => RemoveCollectionValue(m_RecentValues, spValue)));
		}

		#endregion

		#region INTERNAL METHODS

		protected abstract unsafe void AddCollectionValue(ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment> collection, NativeLayouts.NativeCornerTreatmentValue* spValue);
		protected abstract unsafe void RemoveCollectionValue(ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment> collection, NativeLayouts.NativeCornerTreatmentValue* spValue);

		private unsafe void DestroyMembers()
		{
			if (m_IsDisposed)
			{
				return;
			}
			// Detach uses the proxy read from the block, so it runs before reset.
			NativeMethods.DetachCornerTreatmentObserver(m_spStandardValuesObserver.op_MemberSelection());
			m_spStandardValuesObserver.reset();

			NativeMethods.DetachCornerTreatmentObserver(m_spRecentValuesObserver.op_MemberSelection());
			m_spRecentValuesObserver.reset();

			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
		}
		#endregion

		private void DestroyEnterKeyCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand commandValue = m_EnterKeyCommand;
			m_EnterKeyCommand = null;

			// Raised before Dispose so listeners drop the command first.
			RaisePropertyChanged("EnterKeyCommand");

			(commandValue as IDisposable)?.Dispose();
		}

		[Category("EditableValue")]
		[DisplayName("EnterKeyCommand")]
		public ICommand EnterKeyCommand
		{
			get
			{
				return m_EnterKeyCommand;
			}
		}

		[DisplayName("DeleteCommand")]
		[Category("EditableValue")]
		public ICommand DeleteCommand
		{
			get
			{
				return m_DeleteCommand;
			}
		}

		/// <summary>
		/// Stored value only. The assignable subclass replaces it with host reads.
		/// </summary>
		[Category("EditableValue")]
		public virtual PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment Value
		{
			get
			{
				return m_CornerTreatment;
			}
			set
			{
				m_CornerTreatment = value;
			}
		}

		/// <summary>
		/// Stored flags only, with no host link or change notification.
		/// </summary>
		[Category("EditableValue")]
		public bool IsEnabled
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public bool IsReadOnly
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public bool IsHardLocked
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public bool IsSoftLocked
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public bool HasSyntaxError
		{
			get;
			set;
		}

		[Category("EditableValue")]
		public bool HasValue
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment> StandardValues
		{
			get
			{
				return m_StandardValues;
			}
			set
			{
				m_StandardValues = value;
			}
		}

		[Category("EditableValue")]
		public bool UseRecentValues
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public bool CanRemoveRecentValues
		{
			get; 
			set;
		}

		[Category("EditableValue")]
		public ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment> RecentValues
		{
			get
			{
				return m_RecentValues;
			}
			set
			{
				m_RecentValues = value;
			}
		}

		protected virtual string DebuggerDisplay
		{
			get
			{
				// For example, CornerTreatment.None gives {None}.
				return "{" + Value.ToString() + "}";
			}
		}

		#region Overrides
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Runs DestroyMembers, then CornerTreatmentModelBase.Dispose(true), which runs the
			// destroyers, resets the model and frees its two handles. Last, it frees both observer
			// blocks.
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
						base.Dispose(true);
					}
					finally
					{
						try
						{
							m_spRecentValuesObserver.Dispose();
						}
						finally
						{
							try
							{
								m_spStandardValuesObserver.Dispose();
							}
							finally
							{
							}
						}
					}
				}
			}
			else
			{
				try
				{
				}
				finally
				{
					// The base's Dispose(false) does nothing either, so finalizing frees no native
					// block.
					base.Dispose(false);
				}
			}
		}
		#endregion
	}
	#pragma warning restore CA1001

	#endregion

	#region AssignableCornerTreatmentValue class

	/// <summary>
	/// Corner-treatment editor whose value, list entries and assign command all go through the
	/// host.
	/// </summary>
	public class AssignableCornerTreatmentValue : EditableCornerTreatmentValue
	{
		#region FIELDS

		/// <summary>
		/// Separate from the base class's flag. It is set on the first disposing call.
		/// </summary>
		private bool m_IsDisposed;
		private ICommand m_AssignValueCommand;
		#endregion

		#region CONSTRUCTION
		/// <summary>
		/// Creates the assign-value command over the host's editable value.
		/// </summary>
		public unsafe AssignableCornerTreatmentValue(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableCornerTreatment* model)
			: base(model)
		{
			// The command parameter is the enum member's name as text.
			m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnAssignValueCommand);
			RegisterPropertyDestroyer(DestroyAssignValueCommandProperty);
		}
		#endregion

		#region INTERNAL METHODS
		#endregion

		private void DestroyAssignValueCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand commandValue = m_AssignValueCommand;
			m_AssignValueCommand = null;

			RaisePropertyChanged("AssignValueCommand");

			(commandValue as IDisposable)?.Dispose();
		}

		[DisplayName("AssignValueCommand")]
		[Browsable(false)]
		public ICommand AssignValueCommand
		{
			get
			{
				return m_AssignValueCommand;
			}
		}

		/// <summary>
		/// The value is the host's, read and written under the name Value; the model observer raises its
		/// changes.
		/// </summary>
		public override unsafe PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment Value
		{
			// Each read goes to the host by name through RawNativeModel, which needs the base's
			// model handle still allocated.
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment>("Value"); }
			set { global::NativeHost.Native.Of(RawNativeModel)["Value"] = value; }
		}

		/// <summary>
		/// Called by the value observers with one element of the host's list, whose value is its Value.
		/// </summary>
		protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment> collection, NativeLayouts.NativeCornerTreatmentValue* spValue)
		{
			// The element's first slot points at the host value. Its Value is appended, and
			// duplicates are allowed.
			collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment>("Value"));
		}

		protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment> collection, NativeLayouts.NativeCornerTreatmentValue* spValue)
		{
			// Removes the first equal entry, or nothing if none is present.
			collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment>("Value"));
		}

		private void OnAssignValueCommand(string value)
		{
			// For example, "None" parses to CornerTreatment.None and is written to the host. An
			// unknown name throws ArgumentException.
			Value = (PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment)Enum.Parse(PelroLin.ViewModels.MillToolDesigner.DesignerViewModel.CornerTreatment.None.GetType(), value);
		}

		#region Overrideden METHODS
		#pragma warning disable CA1808
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (!m_IsDisposed)
					{
						m_IsDisposed = true;
					}
				}
				finally
				{
					// The base teardown runs whether or not this flag was already set.
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
		#pragma warning restore CA1808
		#endregion

	}
	#endregion
}
