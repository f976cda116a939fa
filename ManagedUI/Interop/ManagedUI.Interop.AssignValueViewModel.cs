/*
 * A view model exposes a command that sets the host model's Value from a string naming an
 * UpDirection member; Value is read and written on the native host under the name "Value". The
 * collection overrides add or remove the Value of one native shared pointer to or from an
 * observable collection. A destroyer registered at construction clears the command, raises its
 * change and disposes it, and Dispose always ends in the base Dispose.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using PelroLin.ViewModels;

namespace ManagedUI.Interop
{
	public class AssignValueViewModel : EditableUpDirectionViewModel2
	{
		// Fields
		private bool m_IsDisposed;

		private ICommand m_AssignValueCommand;

		/// <summary>
		/// Creates the assign-value command over the host's editable up direction.
		/// </summary>
		public unsafe AssignValueViewModel(IInsertAndDefinitionModal.IEditableUpDirection* model)
			: base(model)
		{
			// The command's string parameter is passed unchanged to OnAssignValueCommand.
			this.m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(this.OnAssignValueCommand);
			this.RegisterPropertyDestroyer(this.DestroyAssignValueCommandProperty);
		}

		// Methods
		[DebuggerNonUserCode]
		private void ReleaseManagedResources()
		{
			if (!this.m_IsDisposed)
				this.m_IsDisposed = true;
		}

		[DebuggerNonUserCode]
		private void ReleaseUnmanagedResources()
		{
		}

		// Properties
		[Browsable(false)]
		[DisplayName("AssignValueCommand")]
		public ICommand AssignValueCommand => this.m_AssignValueCommand;

		[DebuggerNonUserCode]
		private void DestroyAssignValueCommandProperty()
		{
			this.m_InPropertyDestroyer = true;
			ICommand assignValueCommand = this.m_AssignValueCommand;
			// The field is cleared before the change is raised, so a binding that re-reads
			// AssignValueCommand gets null, and the old command is disposed only after that
			// notification.
			this.m_AssignValueCommand = null;
			base.RaisePropertyChanged("AssignValueCommand");
			if (!(assignValueCommand is IDisposable disposable))
			{
			}
			else
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The value is the host's, read and written under the name Value; the model observer raises its
		/// changes.
		/// </summary>
		public override unsafe InsertAndDefinitionModalViewModel.UpDirection Value
		{
			get { return global::NativeHost.Native.Of(this.RawNativeModel).Get<InsertAndDefinitionModalViewModel.UpDirection>("Value"); }
			[DebuggerNonUserCode]
			[DebuggerHidden]
			set { global::NativeHost.Native.Of(this.RawNativeModel)["Value"] = value; }
		}

		/// <summary>
		/// Called by the value observers with one element of the host's list, whose value is its Value.
		/// </summary>
		protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<InsertAndDefinitionModalViewModel.UpDirection> collection, NativeLayouts.UpDirectionSharedPtr* spValue)
		{
			// The shared pointer's first pointer-sized field is read as the host object whose
			// Value is added.
			collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<InsertAndDefinitionModalViewModel.UpDirection>("Value"));
		}

		protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<InsertAndDefinitionModalViewModel.UpDirection> collection, NativeLayouts.UpDirectionSharedPtr* spValue)
		{
			// Remove drops only the first element equal to this Value, so duplicate values need
			// one call each.
			collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<InsertAndDefinitionModalViewModel.UpDirection>("Value"));
		}

		// Methods
		[DebuggerNonUserCode]
		private void OnAssignValueCommand(string value)
		{
			// Enum.Parse is case-sensitive and throws for null or an unknown name, but also
			// accepts numeric text such as "1".
			this.Value = (InsertAndDefinitionModalViewModel.UpDirection)Enum.Parse(typeof(InsertAndDefinitionModalViewModel.UpDirection), value);
			GC.KeepAlive(this);
		}
		[DebuggerNonUserCode]
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// A true argument is the explicit-dispose path; both branches reach the base Dispose
			// through finally, even if the flag update throws.
			if (A_0)
			{
				try
				{
					if (!this.m_IsDisposed)
						this.m_IsDisposed = true;
				}
				finally
				{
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
	}
}
