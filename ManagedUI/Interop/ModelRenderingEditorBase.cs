/*
 * Abstract editor view model for a ModelRendering value. The constructor creates enter-key and
 * delete commands that invoke host operations of those names, and subscribes two observers to the
 * host's StandardValues and RecentValues lists; added and removed elements reach two observable
 * collections through the abstract hooks. Value is a plain field here and derived classes override
 * it to reach the host. Dispose releases the observers once, runs the base dispose, then disposes
 * the observer handles, each step in a finally so later steps still run if an earlier one throws.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using static PelroLin.ViewModels.MillToolDesigner.DesignerViewModel;
using NativeLayouts;

namespace ManagedUI.Interop
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public abstract class ModelRenderingEditorBase : ModelRenderingViewModelBase, IDisposable
	{
		private bool m_IsDisposed;

		private ICommand m_EnterKeyCommand;

		private ICommand m_DeleteCommand;

		private ModelRendering m_Value;

		private ObservableCollection<ModelRendering> m_StandardValues;

		private ObservableCollection<ModelRendering> m_RecentValues;

		/// <summary>
		/// Holds the native subscription to the host's StandardValues list until ReleaseObservers
		/// releases it.
		/// </summary>
		private readonly global::EnumObserverHandle m_spStandardValuesObserver;

		private readonly global::EnumObserverHandle m_spRecentValuesObserver;

		protected abstract unsafe void AddCollectionValue(ObservableCollection<ModelRendering> collection, SharedValue* spValue);

		protected abstract unsafe void RemoveCollectionValue(ObservableCollection<ModelRendering> collection, SharedValue* spValue);

		/// <summary>
		/// Creates the editor's commands and fills its standard and recent values from the host's
		/// lists of those names; the value observers keep them in step with the host.
		/// </summary>
		protected unsafe ModelRenderingEditorBase(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableModelRendering* model)
			: base(model)
		{
			global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
			// The lambda captures the host wrapper rather than reading a field, so the command
			// calls the host operation directly.
			m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
			RegisterPropertyDestroyer(DestroyEnterKeyCommandProperty);
			// The command parameter is passed to the host's Delete operation unchanged.
			m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
			// The collections are created before the observers so that a callback made while
			// subscribing finds them non-null.
			m_StandardValues = new ObservableCollection<ModelRendering>();
			m_RecentValues = new ObservableCollection<ModelRendering>();
			// The callbacks read m_StandardValues each time they run, so a collection assigned
			// later through the setter receives later changes.
			m_spStandardValuesObserver = new global::EnumObserverHandle(global::Module1.ObserveValues<global::NativeEnumValues, SharedValue>(model, "StandardValues", spValue => AddCollectionValue(m_StandardValues, spValue), spValue => RemoveCollectionValue(m_StandardValues, spValue)));
			m_spRecentValuesObserver = new global::EnumObserverHandle(global::Module1.ObserveValues<global::NativeEnumValues, SharedValue>(model, "RecentValues", spValue => AddCollectionValue(m_RecentValues, spValue), spValue => RemoveCollectionValue(m_RecentValues, spValue)));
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

		[Category("EditableValue")]
		public virtual ModelRendering Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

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

		/// <summary>
		/// Replacing the collection redirects later observer additions and removals to the new
		/// instance; the old one stops updating.
		/// </summary>
		[Category("EditableValue")]
		public ObservableCollection<ModelRendering> StandardValues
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
		public ObservableCollection<ModelRendering> RecentValues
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
				string result = "}";
				// Value is read through the virtual property, so a derived editor shows the host's
				// value, e.g. "{Shaded}".
				string valueText = Value.ToString();
				string result2 = "{" + valueText + result;
				GC.KeepAlive(this);
				return result2;
			}
		}

		private unsafe void ReleaseObservers()
		{
			// The flag makes a second call return at once, so each native observer is released
			// only one time.
			if (m_IsDisposed)
			{
				return;
			}
			// The native observer is released and then the handle reset, standard list first, then
			// recent list.
			global::Module1.Release(m_spStandardValuesObserver.op_MemberSelection());
			m_spStandardValuesObserver.reset();
			global::Module1.Release(m_spRecentValuesObserver.op_MemberSelection());
			m_spRecentValuesObserver.reset();
			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
		}

		/// <summary>
		/// Same teardown order as the other destroyers: snapshot, clear, notify, then dispose.
		/// </summary>
		private void DestroyEnterKeyCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand enterKeyCommand = m_EnterKeyCommand;
			m_EnterKeyCommand = null;
			RaisePropertyChanged("EnterKeyCommand");
			IDisposable disposable = enterKeyCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Observers are released before the base dispose, so no list callback reaches
					// the collections while the base tears down.
					ReleaseObservers();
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
							// The handles themselves are disposed last, recent before standard,
							// after their observers were released.
							m_spRecentValuesObserver.Dispose();
						}
						finally
						{
							m_spStandardValuesObserver.Dispose();
						}
					}
				}
			}
			else
			{
				// On the finalizer path only the base is called; the observers and handles are
				// left alone.
				base.Dispose(false);
			}
		}
	}
}
