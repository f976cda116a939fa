/*
 * Exposes a host connection to the UI as commands, two editable names and two string lists. All of
 * these are built in the constructor. Each is torn down by a registered destroyer, which nulls its
 * field, raises PropertyChanged and then disposes the old value. Most commands just forward a
 * named action to the host object obtained from the model. Types and sizes each share one popup
 * flow: edit records the row index and opens the popup, add sends either a new name or an index
 * and name pair, and cancel clears both.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using ManagedUI.Interop;

namespace PelroLin.ViewModels
{
    /// <summary>
    /// A connection view model to manage connection properties.
    /// </summary>
	public class ConnectionViewModel : ValidatingNativeViewModel
	{
		private bool m_IsDisposed;
		private ICommand m_ConnectionPlaneSelectFaceCommand;
		private ICommand m_ConnectionPlaneSelectNamedPlaneCommand;
		private ICommand m_ReselectConnectionLocationPointCommand;
		private ICommand m_SelectConnectionOffsetCommand;
		private ICommand m_AddConnectionTypeCommand;
		private ICommand m_CancelAddConnectionTypeCommand;
		private ICommand m_EditConnectionTypeCommand;
		private ICommand m_DeleteConnectionTypeCommand;
		private ICommand m_ResetConnectionTypesCommand;
		private ICommand m_AddConnectionSizeCommand;
		private ICommand m_CancelAddConnectionSizeCommand;
		private ICommand m_EditConnectionSizeCommand;
		private ICommand m_DeleteConnectionSizeCommand;
		private ICommand m_ResetConnectionSizesCommand;
		private ICommand m_ConnectionPlaneNameGotFocusCommand;
		private ICommand m_ConnectionPlaneNameLostFocusCommand;
		private EditableStringViewModel m_ConnectionName;
		private EditableStringViewModel m_ConnectionPlaneName;
		private StringValueCollection m_ConnectionTypes;
		private StringValueCollection m_ConnectionSizes;
		/// <summary>
		/// Text of the type popup; CanAddConnectionTypeCommand tests it and cancel empties it.
		/// </summary>
		private string m_AddConnectionTypeName;
		private bool m_IsAddConnectionTypePopupOpen;
		private string m_AddConnectionSizeName;
		private bool m_IsAddConnectionSizePopupOpen;
		/// <summary>
		/// Row being renamed through the popup, or -1 while the popup adds a new entry; edit sets
		/// it and cancel puts back -1.
		/// </summary>
		private int m_EditingConnectionTypeIndex;
		private int m_EditingConnectionSizeIndex;

		/// <summary>
		/// Creates the commands, the two names and the two lists over the host's connection; each is
		/// released by its destroyer. Picking the plane, its offset and location point, and the
		/// list work are the host's.
		/// </summary>
		public unsafe ConnectionViewModel(Cnc.Tool.Applets.Observable.IConnection* model)
			: base(model)
		{
			// Every command lambda below captures this one host object, so all forwarded actions
			// go to the host of this model.
			NativeHost.HostModel host = NativeHost.Native.Of(model);
			m_ConnectionPlaneSelectFaceCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ConnectionPlaneSelectFace"));
			RegisterPropertyDestroyer(DestroyConnectionPlaneSelectFaceCommandProperty);
			m_ConnectionPlaneSelectNamedPlaneCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ConnectionPlaneSelectNamedPlane"));
			RegisterPropertyDestroyer(DestroyConnectionPlaneSelectNamedPlaneCommandProperty);
			m_ReselectConnectionLocationPointCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ReselectConnectionLocationPoint"));
			RegisterPropertyDestroyer(DestroyReselectConnectionLocationPointCommandProperty);
			m_SelectConnectionOffsetCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("SelectConnectionOffset"));
			RegisterPropertyDestroyer(DestroySelectConnectionOffsetCommandProperty);
			// The only type command with a CanExecute check, and that check reads
			// AddConnectionTypeName.
			m_AddConnectionTypeCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => OnAddConnectionTypeCommand(host), CanAddConnectionTypeCommand);
			RegisterPropertyDestroyer(DestroyAddConnectionTypeCommandProperty);
			m_CancelAddConnectionTypeCommand = new ManagedUI.Controls.Commands.DelegateCommand(OnCancelAddConnectionTypeCommand);
			RegisterPropertyDestroyer(DestroyCancelAddConnectionTypeCommandProperty);
			// Takes the clicked row as an object parameter, which OnEditConnectionTypeCommand
			// casts to a row view model.
			m_EditConnectionTypeCommand = new ManagedUI.Controls.Commands.DelegateCommand<object>(OnEditConnectionTypeCommand);
			RegisterPropertyDestroyer(DestroyEditConnectionTypeCommandProperty);
			// The row object goes to the host as it is; unlike edit, no index is worked out here.
			m_DeleteConnectionTypeCommand = new ManagedUI.Controls.Commands.DelegateCommand<object>(item => host.Invoke("DeleteConnectionType", item));
			RegisterPropertyDestroyer(DestroyDeleteConnectionTypeCommandProperty);
			m_ResetConnectionTypesCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ResetConnectionTypes"));
			RegisterPropertyDestroyer(DestroyResetConnectionTypesCommandProperty);
			m_AddConnectionSizeCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => OnAddConnectionSizeCommand(host), CanAddConnectionSizeCommand);
			RegisterPropertyDestroyer(DestroyAddConnectionSizeCommandProperty);
			m_CancelAddConnectionSizeCommand = new ManagedUI.Controls.Commands.DelegateCommand(OnCancelAddConnectionSizeCommand);
			RegisterPropertyDestroyer(DestroyCancelAddConnectionSizeCommandProperty);
			m_EditConnectionSizeCommand = new ManagedUI.Controls.Commands.DelegateCommand<object>(OnEditConnectionSizeCommand);
			RegisterPropertyDestroyer(DestroyEditConnectionSizeCommandProperty);
			m_DeleteConnectionSizeCommand = new ManagedUI.Controls.Commands.DelegateCommand<object>(item => host.Invoke("DeleteConnectionSize", item));
			RegisterPropertyDestroyer(DestroyDeleteConnectionSizeCommandProperty);
			m_ResetConnectionSizesCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ResetConnectionSizes"));
			RegisterPropertyDestroyer(DestroyResetConnectionSizesCommandProperty);
			m_ConnectionPlaneNameGotFocusCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ConnectionPlaneNameGotFocus"));
			RegisterPropertyDestroyer(DestroyConnectionPlaneNameGotFocusCommandProperty);
			m_ConnectionPlaneNameLostFocusCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("ConnectionPlaneNameLostFocus"));
			RegisterPropertyDestroyer(DestroyConnectionPlaneNameLostFocusCommandProperty);
			// Each name view model wraps its own child of the host, looked up by name.
			m_ConnectionName = new EditableStringViewModel(host.Child("ConnectionName"));
			RegisterPropertyDestroyer(DestroyConnectionNameProperty);
			m_ConnectionPlaneName = new EditableStringViewModel(host.Child("ConnectionPlaneName"));
			RegisterPropertyDestroyer(DestroyConnectionPlaneNameProperty);
			// The host child is wrapped as NativeWord48, and the field is passed by reference so
			// InitializeCollection can assign it.
			InitializeCollection(ref m_ConnectionTypes, NativeHost.Native.Wrap<NativeWord48>(host.Child("ConnectionTypes")));
			RegisterPropertyDestroyer(DestroyConnectionTypesProperty);
			InitializeCollection(ref m_ConnectionSizes, NativeHost.Native.Wrap<NativeWord48>(host.Child("ConnectionSizes")));
			RegisterPropertyDestroyer(DestroyConnectionSizesProperty);
			// Without these lines the fields would start at 0, and the first add would send an
			// edit of row 0 instead of a new type or size.
			m_EditingConnectionTypeIndex = -1;
			m_EditingConnectionSizeIndex = -1;
		}

		[DisplayName("ConnectionPlaneSelectFaceCommand")]
		public ICommand ConnectionPlaneSelectFaceCommand
		{
			// Returns null once DestroyConnectionPlaneSelectFaceCommandProperty has run, so a
			// binding read after teardown sees no command.
			get { return m_ConnectionPlaneSelectFaceCommand; }
		}

		/// <summary>
		/// Each destroyer sets m_InPropertyDestroyer, moves the command out of its field, raises
		/// PropertyChanged and disposes the command last; the constructor registers one such method
		/// per command.
		/// </summary>
		private void DestroyConnectionPlaneSelectFaceCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_ConnectionPlaneSelectFaceCommand;
			m_ConnectionPlaneSelectFaceCommand = null;
			// The field is already null when listeners hear of the change, so a reader gets null
			// rather than the command about to be disposed.
			RaisePropertyChanged("ConnectionPlaneSelectFaceCommand");
			IDisposable disposable = command as IDisposable;
			// A command that does not implement IDisposable is just dropped.
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Invokes ConnectionPlaneSelectNamedPlane on the captured host, with no argument.
		/// </summary>
		[DisplayName("ConnectionPlaneSelectNamedPlaneCommand")]
		public ICommand ConnectionPlaneSelectNamedPlaneCommand
		{
			get { return m_ConnectionPlaneSelectNamedPlaneCommand; }
		}

		/// <summary>
		/// Follows the same order as the face command: flag, clear field, notify, then dispose.
		/// </summary>
		private void DestroyConnectionPlaneSelectNamedPlaneCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_ConnectionPlaneSelectNamedPlaneCommand;
			m_ConnectionPlaneSelectNamedPlaneCommand = null;
			RaisePropertyChanged("ConnectionPlaneSelectNamedPlaneCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Invokes ReselectConnectionLocationPoint on the host and passes nothing.
		/// </summary>
		[DisplayName("ReselectConnectionLocationPointCommand")]
		public ICommand ReselectConnectionLocationPointCommand
		{
			get { return m_ReselectConnectionLocationPointCommand; }
		}

		private void DestroyReselectConnectionLocationPointCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_ReselectConnectionLocationPointCommand;
			m_ReselectConnectionLocationPointCommand = null;
			RaisePropertyChanged("ReselectConnectionLocationPointCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Invokes SelectConnectionOffset on the host; no offset value passes through this view
		/// model.
		/// </summary>
		[DisplayName("SelectConnectionOffsetCommand")]
		public ICommand SelectConnectionOffsetCommand
		{
			get { return m_SelectConnectionOffsetCommand; }
		}

		private void DestroySelectConnectionOffsetCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_SelectConnectionOffsetCommand;
			m_SelectConnectionOffsetCommand = null;
			RaisePropertyChanged("SelectConnectionOffsetCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Runs OnAddConnectionTypeCommand with the captured host, and uses
		/// CanAddConnectionTypeCommand as its CanExecute.
		/// </summary>
		[DisplayName("AddConnectionTypeCommand")]
		public ICommand AddConnectionTypeCommand
		{
			get { return m_AddConnectionTypeCommand; }
		}

		/// <summary>
		/// Clearing this command leaves AddConnectionTypeName and the popup state untouched.
		/// </summary>
		private void DestroyAddConnectionTypeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_AddConnectionTypeCommand;
			m_AddConnectionTypeCommand = null;
			RaisePropertyChanged("AddConnectionTypeCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Clears the popup text and the editing index through OnCancelAddConnectionTypeCommand,
		/// but does not close the popup.
		/// </summary>
		[DisplayName("CancelAddConnectionTypeCommand")]
		public ICommand CancelAddConnectionTypeCommand
		{
			get { return m_CancelAddConnectionTypeCommand; }
		}

		private void DestroyCancelAddConnectionTypeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_CancelAddConnectionTypeCommand;
			m_CancelAddConnectionTypeCommand = null;
			RaisePropertyChanged("CancelAddConnectionTypeCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// The parameter is the row to rename; OnEditConnectionTypeCommand decides what a row
		/// outside the list does.
		/// </summary>
		[DisplayName("EditConnectionTypeCommand")]
		public ICommand EditConnectionTypeCommand
		{
			get { return m_EditConnectionTypeCommand; }
		}

		private void DestroyEditConnectionTypeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_EditConnectionTypeCommand;
			m_EditConnectionTypeCommand = null;
			RaisePropertyChanged("EditConnectionTypeCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Sends the parameter object itself to the host as the argument of DeleteConnectionType.
		/// </summary>
		[DisplayName("DeleteConnectionTypeCommand")]
		public ICommand DeleteConnectionTypeCommand
		{
			get { return m_DeleteConnectionTypeCommand; }
		}

		private void DestroyDeleteConnectionTypeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_DeleteConnectionTypeCommand;
			m_DeleteConnectionTypeCommand = null;
			RaisePropertyChanged("DeleteConnectionTypeCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Invokes ResetConnectionTypes on the host with no argument.
		/// </summary>
		[DisplayName("ResetConnectionTypesCommand")]
		public ICommand ResetConnectionTypesCommand
		{
			get { return m_ResetConnectionTypesCommand; }
		}

		private void DestroyResetConnectionTypesCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_ResetConnectionTypesCommand;
			m_ResetConnectionTypesCommand = null;
			RaisePropertyChanged("ResetConnectionTypesCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Mirrors AddConnectionTypeCommand for sizes, with CanAddConnectionSizeCommand as its
		/// check.
		/// </summary>
		[DisplayName("AddConnectionSizeCommand")]
		public ICommand AddConnectionSizeCommand
		{
			get { return m_AddConnectionSizeCommand; }
		}

		private void DestroyAddConnectionSizeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_AddConnectionSizeCommand;
			m_AddConnectionSizeCommand = null;
			RaisePropertyChanged("AddConnectionSizeCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Empties AddConnectionSizeName and sets the size editing index back to -1, without
		/// closing the popup.
		/// </summary>
		[DisplayName("CancelAddConnectionSizeCommand")]
		public ICommand CancelAddConnectionSizeCommand
		{
			get { return m_CancelAddConnectionSizeCommand; }
		}

		private void DestroyCancelAddConnectionSizeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_CancelAddConnectionSizeCommand;
			m_CancelAddConnectionSizeCommand = null;
			RaisePropertyChanged("CancelAddConnectionSizeCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// The parameter is the size row to rename, handled by OnEditConnectionSizeCommand.
		/// </summary>
		[DisplayName("EditConnectionSizeCommand")]
		public ICommand EditConnectionSizeCommand
		{
			get { return m_EditConnectionSizeCommand; }
		}

		private void DestroyEditConnectionSizeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_EditConnectionSizeCommand;
			m_EditConnectionSizeCommand = null;
			RaisePropertyChanged("EditConnectionSizeCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// As with types, the row object goes to DeleteConnectionSize unchanged.
		/// </summary>
		[DisplayName("DeleteConnectionSizeCommand")]
		public ICommand DeleteConnectionSizeCommand
		{
			get { return m_DeleteConnectionSizeCommand; }
		}

		private void DestroyDeleteConnectionSizeCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_DeleteConnectionSizeCommand;
			m_DeleteConnectionSizeCommand = null;
			RaisePropertyChanged("DeleteConnectionSizeCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Invokes ResetConnectionSizes on the host with no argument.
		/// </summary>
		[DisplayName("ResetConnectionSizesCommand")]
		public ICommand ResetConnectionSizesCommand
		{
			get { return m_ResetConnectionSizesCommand; }
		}

		private void DestroyResetConnectionSizesCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_ResetConnectionSizesCommand;
			m_ResetConnectionSizesCommand = null;
			RaisePropertyChanged("ResetConnectionSizesCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Forwards ConnectionPlaneNameGotFocus to the host; it is paired with the lost-focus
		/// command below.
		/// </summary>
		[DisplayName("ConnectionPlaneNameGotFocusCommand")]
		public ICommand ConnectionPlaneNameGotFocusCommand
		{
			get { return m_ConnectionPlaneNameGotFocusCommand; }
		}

		private void DestroyConnectionPlaneNameGotFocusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_ConnectionPlaneNameGotFocusCommand;
			m_ConnectionPlaneNameGotFocusCommand = null;
			RaisePropertyChanged("ConnectionPlaneNameGotFocusCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Forwards ConnectionPlaneNameLostFocus to the host with no argument.
		/// </summary>
		[DisplayName("ConnectionPlaneNameLostFocusCommand")]
		public ICommand ConnectionPlaneNameLostFocusCommand
		{
			get { return m_ConnectionPlaneNameLostFocusCommand; }
		}

		private void DestroyConnectionPlaneNameLostFocusCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand command = m_ConnectionPlaneNameLostFocusCommand;
			m_ConnectionPlaneNameLostFocusCommand = null;
			RaisePropertyChanged("ConnectionPlaneNameLostFocusCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		/// <summary>
		/// Read-only: only its destroyer replaces the name view model, and it replaces it with
		/// null.
		/// </summary>
		public EditableStringViewModel ConnectionName
		{
			get { return m_ConnectionName; }
		}

		public EditableStringViewModel ConnectionPlaneName
		{
			get { return m_ConnectionPlaneName; }
		}

		/// <summary>
		/// Uses the same teardown order as the commands, but the cast to IDisposable is direct, so
		/// it throws InvalidCastException if the name view model does not implement it.
		/// </summary>
		private void DestroyConnectionNameProperty()
		{
			m_InPropertyDestroyer = true;
			EditableStringViewModel name = m_ConnectionName;
			m_ConnectionName = null;
			RaisePropertyChanged("ConnectionName");
			if (name != null)
				((IDisposable)name).Dispose();
		}

		private void DestroyConnectionPlaneNameProperty()
		{
			m_InPropertyDestroyer = true;
			EditableStringViewModel planeName = m_ConnectionPlaneName;
			m_ConnectionPlaneName = null;
			RaisePropertyChanged("ConnectionPlaneName");
			if (planeName != null)
				((IDisposable)planeName).Dispose();
		}

		/// <summary>
		/// The list the type rows come from; OnEditConnectionTypeCommand looks rows up in it by
		/// position.
		/// </summary>
		public StringValueCollection ConnectionTypes
		{
			get { return m_ConnectionTypes; }
		}

		/// <summary>
		/// Disposing the collection detaches its observer and disposes every non-null row it still
		/// holds.
		/// </summary>
		private void DestroyConnectionTypesProperty()
		{
			m_InPropertyDestroyer = true;
			StringValueCollection types = m_ConnectionTypes;
			m_ConnectionTypes = null;
			RaisePropertyChanged("ConnectionTypes");
			if (types != null)
				((IDisposable)types).Dispose();
		}

		public StringValueCollection ConnectionSizes
		{
			get { return m_ConnectionSizes; }
		}

		private void DestroyConnectionSizesProperty()
		{
			m_InPropertyDestroyer = true;
			StringValueCollection sizes = m_ConnectionSizes;
			m_ConnectionSizes = null;
			RaisePropertyChanged("ConnectionSizes");
			if (sizes != null)
				((IDisposable)sizes).Dispose();
		}

		public string AddConnectionTypeName
		{
			get { return m_AddConnectionTypeName; }
			set
			{
				// Compares the strings by value, so setting the same text again raises nothing.
				if (m_AddConnectionTypeName != value)
				{
					m_AddConnectionTypeName = value;
					RaisePropertyChanged("AddConnectionTypeName");
				}
			}
		}

		/// <summary>
		/// Raises PropertyChanged only on a real change; edit opens the popup, add closes it and
		/// cancel leaves it alone.
		/// </summary>
		public bool IsAddConnectionTypePopupOpen
		{
			get { return m_IsAddConnectionTypePopupOpen; }
			set
			{
				if (m_IsAddConnectionTypePopupOpen != value)
				{
					m_IsAddConnectionTypePopupOpen = value;
					RaisePropertyChanged("IsAddConnectionTypePopupOpen");
				}
			}
		}

		public string AddConnectionSizeName
		{
			get { return m_AddConnectionSizeName; }
			set
			{
				if (m_AddConnectionSizeName != value)
				{
					m_AddConnectionSizeName = value;
					RaisePropertyChanged("AddConnectionSizeName");
				}
			}
		}

		public bool IsAddConnectionSizePopupOpen
		{
			get { return m_IsAddConnectionSizePopupOpen; }
			set
			{
				if (m_IsAddConnectionSizePopupOpen != value)
				{
					m_IsAddConnectionSizePopupOpen = value;
					RaisePropertyChanged("IsAddConnectionSizePopupOpen");
				}
			}
		}

		/// <summary>
		/// Only the exact empty string disables adding; the field starts as null, and
		/// whitespace-only text also passes.
		/// </summary>
		private bool CanAddConnectionTypeCommand()
		{
			return AddConnectionTypeName != string.Empty;
		}

		/// <summary>
		/// Leaves the popup open; OnAddConnectionTypeCommand closes it itself before calling here.
		/// </summary>
		private void OnCancelAddConnectionTypeCommand()
		{
			AddConnectionTypeName = string.Empty;
			m_EditingConnectionTypeIndex = -1;
		}

		/// <summary>
		/// The popup's name goes to the host: a new type while no row is edited, else the name of
		/// the edited row. The popup then closes and editing ends.
		/// </summary>
		private void OnAddConnectionTypeCommand(NativeHost.HostModel host)
		{
			// Example: after editing row 2 with the text "M8", the host gets EditConnectionType
			// with the pair (2, "M8"); with the index at -1, it gets AddConnectionType with "M8".
			if (m_EditingConnectionTypeIndex == -1)
				host.Invoke("AddConnectionType", AddConnectionTypeName);
			else
				host.Invoke("EditConnectionType", (m_EditingConnectionTypeIndex, AddConnectionTypeName));
			// Closing and clearing come after the host call, so if Invoke throws, the popup stays
			// open and the index is kept.
			IsAddConnectionTypePopupOpen = false;
			OnCancelAddConnectionTypeCommand();
		}

		/// <summary>
		/// Opens the popup for the row: the next add renames it.
		/// </summary>
		private void OnEditConnectionTypeCommand(object item)
		{
			// A row not found gives -1, so the next add creates a new type, and a parameter of
			// another type makes the cast throw. The popup text is not filled with the row's
			// current name.
			m_EditingConnectionTypeIndex = ConnectionTypes.IndexOf((StringValueViewModel)item);
			IsAddConnectionTypePopupOpen = true;
		}

		/// <summary>
		/// Applies the same empty-string rule as for types.
		/// </summary>
		private bool CanAddConnectionSizeCommand()
		{
			return AddConnectionSizeName != string.Empty;
		}

		/// <summary>
		/// Empties the size popup text and sets the size editing index back to -1, leaving the
		/// popup state as it is.
		/// </summary>
		private void OnCancelAddConnectionSizeCommand()
		{
			AddConnectionSizeName = string.Empty;
			m_EditingConnectionSizeIndex = -1;
		}

		/// <summary>
		/// Same as for types: a new size, or the name of the edited row.
		/// </summary>
		private void OnAddConnectionSizeCommand(NativeHost.HostModel host)
		{
			// Same shape as the type path: -1 sends AddConnectionSize with the text, and any other
			// index sends EditConnectionSize with the (index, text) pair.
			if (m_EditingConnectionSizeIndex == -1)
				host.Invoke("AddConnectionSize", AddConnectionSizeName);
			else
				host.Invoke("EditConnectionSize", (m_EditingConnectionSizeIndex, AddConnectionSizeName));
			// Runs only after the host call returns, then clears the text and index through
			// cancel.
			IsAddConnectionSizePopupOpen = false;
			OnCancelAddConnectionSizeCommand();
		}

		private void OnEditConnectionSizeCommand(object item)
		{
			// Finds the row by position in ConnectionSizes; a row not found leaves -1, so the next
			// add creates a size.
			m_EditingConnectionSizeIndex = ConnectionSizes.IndexOf((StringValueViewModel)item);
			IsAddConnectionSizePopupOpen = true;
		}

		/// <summary>
		/// Marks the view model disposed only on the Dispose path, then lets the base class run in
		/// both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_IsDisposed = true;
			base.Dispose(disposing);
		}

		/// <summary>
		/// A row of either list; the wrapping delegate of StringValueCollection builds one from
		/// each proxy it is given, and the collection disposes the rows it holds on release.
		/// </summary>
		public class StringValueViewModel : NativeModelViewModel
		{
			private bool m_IsDisposed;

			/// <summary>
			/// One entry of the host's list, built from its proxy.
			/// </summary>
			public unsafe StringValueViewModel(IObservableModelProxy* proxy)
				: base((NativeWord27*)proxy)
			{
			}

			/// <summary>
			/// Same pattern as the outer class: the flag is set only when disposing, and the base
			/// always runs.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (disposing)
					m_IsDisposed = true;
				base.Dispose(disposing);
			}
		}
	}
}
