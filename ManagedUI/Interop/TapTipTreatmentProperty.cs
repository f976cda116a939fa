/*
 * Abstract editor view model for one tap tip treatment value, layering commands, editor flags and
 * standard and recent value lists over the native base. The constructor wires EnterKey and Delete
 * commands to host operations of those names and observes the host's StandardValues and
 * RecentValues lists, routing each native add or remove with its collection to the derived
 * AddCollectionValue or RemoveCollectionValue. Dispose(true) detaches the value observers, lets
 * the base release the model, then disposes the recent and then the standard observer handle, each
 * step in a finally of the one before.
 */
using PelroLin.ViewModels.MillToolDesigner;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public abstract class TapTipTreatmentProperty : TapTipTreatmentNativeBase, IDisposable
	{
		/// <summary>
		/// Makes DetachValueObservers detach the native observers no more than once.
		/// </summary>
		private bool m_IsDisposed;
		private ICommand m_EnterKeyCommand;
		private ICommand m_DeleteCommand;
		/// <summary>
		/// Backing store of the base Value, which a derived class may override to bypass.
		/// </summary>
		private DesignerViewModel.TapTipTreatment m_Value;
		private ObservableCollection<DesignerViewModel.TapTipTreatment> m_StandardValues;
		private ObservableCollection<DesignerViewModel.TapTipTreatment> m_RecentValues;
		private readonly TapTipTreatmentValuesObserver m_spStandardValuesObserver;
		private readonly TapTipTreatmentValuesObserver m_spRecentValuesObserver;
		/// <summary>
		/// Receives, from a native value observer, the collection to change and a pointer to the
		/// element added or removed.
		/// </summary>
		protected abstract unsafe void AddCollectionValue(ObservableCollection<DesignerViewModel.TapTipTreatment> collection, NativeLayouts.TapTipTreatmentNativeValue* spValue);
		protected abstract unsafe void RemoveCollectionValue(ObservableCollection<DesignerViewModel.TapTipTreatment> collection, NativeLayouts.TapTipTreatmentNativeValue* spValue);

		/// <summary>
		/// Creates the editor's commands and fills its standard and recent values from the host's
		/// lists of those names; the value observers keep them in step with the host.
		/// </summary>
		protected unsafe TapTipTreatmentProperty(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableTapTipTreatment* model)
			: base(model)
		{
			global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
			// The lambda captures the host model, so each execution invokes EnterKey on that
			// model.
			m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
			RegisterPropertyDestroyer(DestroyEnterKeyCommandProperty);
			// Whatever parameter the command gets is forwarded as the argument of the host's
			// Delete operation.
			m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
			// Created ahead of the observers, whose callbacks write into these collections.
			m_StandardValues = new ObservableCollection<DesignerViewModel.TapTipTreatment>();
			m_RecentValues = new ObservableCollection<DesignerViewModel.TapTipTreatment>();
			// The field is read when each callback fires, so a collection assigned later through
			// StandardValues receives subsequent host changes.
			m_spStandardValuesObserver = new TapTipTreatmentValuesObserver(global::Module1.ObserveValues<TapTipTreatmentNativeValues, NativeLayouts.TapTipTreatmentNativeValue>(model, "StandardValues", spValue => AddCollectionValue(m_StandardValues, spValue), spValue => RemoveCollectionValue(m_StandardValues, spValue)));
			m_spRecentValuesObserver = new TapTipTreatmentValuesObserver(global::Module1.ObserveValues<TapTipTreatmentNativeValues, NativeLayouts.TapTipTreatmentNativeValue>(model, "RecentValues", spValue => AddCollectionValue(m_RecentValues, spValue), spValue => RemoveCollectionValue(m_RecentValues, spValue)));
		}
		private unsafe void DetachValueObservers()
		{
			// Returns at once on every call after the first.
			if (this.m_IsDisposed)
			{
				return;
			}
			// Standard then recent: each native target is detached from the host and only then is
			// its handle reset.
			NativeMethods.DetachTapTipTreatmentValuesObserver(this.m_spStandardValuesObserver.op_MemberSelection());
			this.m_spStandardValuesObserver.reset();
			NativeMethods.DetachTapTipTreatmentValuesObserver(this.m_spRecentValuesObserver.op_MemberSelection());
			this.m_spRecentValuesObserver.reset();
			if (!this.m_IsDisposed)
			{
				this.m_IsDisposed = true;
			}
		}
		[DisplayName("EnterKeyCommand"), Category("EditableValue")]
		public ICommand EnterKeyCommand
		{
			get
			{
				return this.m_EnterKeyCommand;
			}
		}
		private void DestroyEnterKeyCommandProperty()
		{
			this.m_InPropertyDestroyer = true;
			ICommand command = this.m_EnterKeyCommand;
			this.m_EnterKeyCommand = null;
			// The field is null by the time the change is raised; the old command is disposed only
			// after listeners have run.
			this.RaisePropertyChanged("EnterKeyCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}
		[Category("EditableValue"), DisplayName("DeleteCommand")]
		public ICommand DeleteCommand
		{
			get
			{
				return this.m_DeleteCommand;
			}
		}
		[Category("EditableValue")]
		public virtual DesignerViewModel.TapTipTreatment Value
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				this.m_Value = value;
			}
		}
		/// <summary>
		/// This and the later flag properties are plain auto-properties, not synchronized with the
		/// host here.
		/// </summary>
		[Category("EditableValue")]
		public bool IsEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}
		[Category("EditableValue")]
		public bool IsReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}
		[Category("EditableValue")]
		public bool IsHardLocked
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}
		[Category("EditableValue")]
		public bool IsSoftLocked
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}
		[Category("EditableValue")]
		public bool HasSyntaxError
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}
		[Category("EditableValue")]
		public bool HasValue
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}
		[Category("EditableValue")]
		public ObservableCollection<DesignerViewModel.TapTipTreatment> StandardValues
		{
			get
			{
				return this.m_StandardValues;
			}
			// A new collection assigned here raises no PropertyChanged.
			set
			{
				this.m_StandardValues = value;
			}
		}
		[Category("EditableValue")]
		public bool UseRecentValues
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}
		[Category("EditableValue")]
		public bool CanRemoveRecentValues
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}
		[Category("EditableValue")]
		public ObservableCollection<DesignerViewModel.TapTipTreatment> RecentValues
		{
			get
			{
				return this.m_RecentValues;
			}
			set
			{
				this.m_RecentValues = value;
			}
		}
		protected virtual string DebuggerDisplay
		{
			get
			{
				// Uses the virtual Value, so a value whose ToString gives X displays as {X}.
				DesignerViewModel.TapTipTreatment value = this.Value;
				string suffix = "}";
				string valueText = value.ToString();
				string result = "{" + valueText + suffix;
				GC.KeepAlive(this);
				return result;
			}
		}
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Value observers are detached before the base releases the model; their handles are
			// disposed last.
			if (disposing)
			{
				try
				{
					this.DetachValueObservers();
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
							this.m_spRecentValuesObserver.Dispose();
						}
						finally
						{
							this.m_spStandardValuesObserver.Dispose();
						}
					}
				}
			}
			else
			{
				// The empty try keeps base Dispose(false) in a finally, as in the disposing path.
				try
				{
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
