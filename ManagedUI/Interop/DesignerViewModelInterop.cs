/*
 * Gives the designer editors for one helix-type value held by the host. EditableValueViewModel
 * builds enter-key and delete commands that call host operations by name, and subscribes two value
 * observers whose add and remove callbacks feed StandardValues and RecentValues through the
 * abstract AddCollectionValue and RemoveCollectionValue. AssignableValueViewModel implements these
 * by reading each element's Value, maps its own Value to the host, and adds a command that parses
 * an enum name. Dispose detaches and resets the value observers first, then runs the base disposal
 * of destroyers, model observer and accessor, and frees the two observer wrappers last.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ManagedUI.Interop;
using Cnc.Tool;
using System.Diagnostics;
using static PelroLin.ViewModels.MillToolDesigner.DesignerViewModel;

namespace ManagedUI.Interop
{
	/// <summary>
	/// The debugger shows the DebuggerDisplay text without quotes.
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public unsafe abstract class EditableValueViewModel : HelixTypeModelViewModel, IDisposable
	{
		/// <summary>
		/// Separate from the base class's field of the same name; once set, ReleaseObservers
		/// returns at once, so the observers are detached only once.
		/// </summary>
		private bool m_IsDisposed;
		private ICommand m_EnterKeyCommand;
		private ICommand m_DeleteCommand;
		private HelixType m_Value;
		private ObservableCollection<HelixType> m_StandardValues;
		private ObservableCollection<HelixType> m_RecentValues;
		/// <summary>
		/// Native registrations for the host lists StandardValues and RecentValues; they are
		/// detached and reset before the base disposal, and their wrappers are freed after it.
		/// </summary>
		private readonly ValueObserver m_spStandardValuesObserver;
		private readonly ValueObserver m_spRecentValuesObserver;

		/// <summary>
		/// Called by a value observer for each element handle added to a host list; the
		/// implementation decides which value goes into the collection.
		/// </summary>
		protected abstract unsafe void AddCollectionValue(ObservableCollection<HelixType> collection, NativeLayouts.NativeValueHandle* spValue);

		protected abstract unsafe void RemoveCollectionValue(ObservableCollection<HelixType> collection, NativeLayouts.NativeValueHandle* spValue);

		/// <summary>
		/// Creates the editor's commands and fills its standard and recent values from the host's
		/// lists of those names; the value observers keep them in step with the host.
		/// </summary>
		protected unsafe EditableValueViewModel(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableHelixType* model)
			: base(model)
		{
			// Both command lambdas capture this host object; Delete passes the command parameter
			// on to the host.
			global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
			m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
			// On dispose the base runs DestroyEnterKeyCommandProperty, which clears this command
			// and raises its change.
			RegisterPropertyDestroyer(DestroyEnterKeyCommandProperty);
			m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
			// The collections must exist before the observers below are created, because their
			// callbacks add to and remove from these fields.
			m_StandardValues = new ObservableCollection<HelixType>();
			m_RecentValues = new ObservableCollection<HelixType>();
			// The lambdas read m_StandardValues and m_RecentValues when they are called, so after
			// the setter replaces a collection, later host updates go to the new one.
			m_spStandardValuesObserver = new ValueObserver(global::Module1.ObserveValues<NativeValueObserver, NativeLayouts.NativeValueHandle>(model, "StandardValues", spValue => AddCollectionValue(m_StandardValues, spValue), spValue => RemoveCollectionValue(m_StandardValues, spValue)));
			m_spRecentValuesObserver = new ValueObserver(global::Module1.ObserveValues<NativeValueObserver, NativeLayouts.NativeValueHandle>(model, "RecentValues", spValue => AddCollectionValue(m_RecentValues, spValue), spValue => RemoveCollectionValue(m_RecentValues, spValue)));
		}

		private void ReleaseObservers()
		{
			if (m_IsDisposed)
			{
				return;
			}
			// Each observer is detached with the native pointer read from its wrapper and then
			// reset; standard values come before recent values.
			NativeMethods.DetachValueObserver(m_spStandardValuesObserver.op_MemberSelection());
			m_spStandardValuesObserver.reset();
			NativeMethods.DetachValueObserver(m_spRecentValuesObserver.op_MemberSelection());
			m_spRecentValuesObserver.reset();
			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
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

		void DestroyEnterKeyCommandProperty()
		{
			m_InPropertyDestroyer = true;
			// The field is cleared before the change is raised, so listeners read null; the old
			// command is disposed afterwards, and only if it implements IDisposable.
			ICommand oldField = m_EnterKeyCommand;
			m_EnterKeyCommand = null;
			RaisePropertyChanged("EnterKeyCommand");
			(oldField as IDisposable)?.Dispose();
			GC.KeepAlive(this);
		}

		[Category("EditableValue")]
		[DisplayName("DeleteCommand")]
		public ICommand DeleteCommand
		{
			get
			{
							return m_DeleteCommand;
				}
		}

		[Category("EditableValue")]
		public virtual HelixType Value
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
			// These flags are plain stored values: nothing here links them to the host or raises
			// PropertyChanged when they are set.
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
		public ObservableCollection<HelixType> StandardValues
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
		public ObservableCollection<HelixType> RecentValues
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
				// An enum prints its name, so a Value of HelixType.None shows as {None}.
				string result = "{" + Value + "}";
								GC.KeepAlive(this);
				return result;
			}
			}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// The observers are released before base.Dispose resets the accessor and runs
					// the property destroyers.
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
							// The wrapper blocks are freed last, recent before standard, each in a
							// finally so one failure does not skip the other.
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
				// The base class does no work when disposing is false.
				base.Dispose(false);
			}
		}
	}

	public partial class AssignableValueViewModel : EditableValueViewModel
	{
		/// <summary>
		/// Its own flag, separate from the flags in both base classes.
		/// </summary>
		private bool m_IsDisposed;
		private ICommand m_AssignValueCommand;

		/// <summary>
		/// Creates the assign-value command over the host's editable value.
		/// </summary>
		public unsafe AssignableValueViewModel(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableHelixType* model)
			: base(model)
		{
			// The command parameter arrives as a string and is parsed in OnAssignValueCommand.
			m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnAssignValueCommand);
			RegisterPropertyDestroyer(DestroyAssignValueCommandProperty);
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

		void DestroyAssignValueCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand oldField = m_AssignValueCommand;
			m_AssignValueCommand = null;
			RaisePropertyChanged("AssignValueCommand");
			(oldField as IDisposable)?.Dispose();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The value is the host's, read and written under the name Value; the model observer raises its
		/// changes.
		/// </summary>
		public override unsafe HelixType Value
		{
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<HelixType>("Value"); }
			set { global::NativeHost.Native.Of(RawNativeModel)["Value"] = value; }
		}

		/// <summary>
		/// Called by the value observers with one element of the host's list, whose value is its Value.
		/// </summary>
		protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<HelixType> collection, NativeLayouts.NativeValueHandle* spValue)
		{
			// The handle's first word is taken as a pointer to the element's native object, whose
			// host value Value is added.
			collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<HelixType>("Value"));
		}

		protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<HelixType> collection, NativeLayouts.NativeValueHandle* spValue)
		{
			// Remove takes out the first equal entry; with duplicates only one goes, and a value
			// that is not present changes nothing.
			collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<HelixType>("Value"));
		}

		void OnAssignValueCommand(string value)
		{
			// The name is parsed case-sensitively into a HelixType, for example "None" becomes
			// HelixType.None, and is written to the host; an unknown name makes Enum.Parse throw.
			Value = (HelixType)Enum.Parse(((HelixType)HelixType.None).GetType(), value);
			GC.KeepAlive(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// The base disposal still runs in the finally, even though this class has
					// nothing of its own to release.
					if (!m_IsDisposed)
					{
						m_IsDisposed = true;
					}
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
