/*
 * Makes the shank style editor assignable from text: the command parses its string argument as a
 * shank style name and stores the result through Value, which reads and writes the host model by
 * name rather than a local field. The command is registered as a property destroyer, so the base
 * class's model release nulls it, raises its change and disposes it before the native model is
 * reset.
 */
using PelroLin.ViewModels.MillToolDesigner;
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
	public partial class ShankStyleAssignableProperty : ShankStyleProperty
	{
		private bool m_IsDisposed;
		private ICommand m_AssignValueCommand;

		/// <summary>
		/// Creates the assign-value command over the host's editable value.
		/// </summary>
		public unsafe ShankStyleAssignableProperty(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableShankStyle* model)
			: base(model)
		{
			m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnAssignValueCommand);
			// Ties the command's teardown to the base ReleaseModel; registering an equal delegate
			// again is ignored there.
			RegisterPropertyDestroyer(DestroyAssignValueCommandProperty);
		}
		[DisplayName("AssignValueCommand"), Browsable(false)]
		public ICommand AssignValueCommand
		{
			get
			{
				return this.m_AssignValueCommand;
			}
		}
		private void DestroyAssignValueCommandProperty()
		{
			this.m_InPropertyDestroyer = true;
			ICommand command = this.m_AssignValueCommand;
			// The field is cleared before the change is raised, so a binding that re-reads
			// AssignValueCommand in its handler gets null, and the old command is disposed only
			// after that.
			this.m_AssignValueCommand = null;
			this.RaisePropertyChanged("AssignValueCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}
		/// <summary>
		/// The value is the host's, read and written under the name Value; the model observer raises its
		/// changes.
		/// </summary>
		public override unsafe DesignerViewModel.ShankStyle Value
		{
			// Each get goes to the host; this override never touches the base class's m_Value
			// field.
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<DesignerViewModel.ShankStyle>("Value"); }
			set { global::NativeHost.Native.Of(RawNativeModel)["Value"] = value; }
		}

		/// <summary>
		/// Called by the value observers with one element of the host's list, whose value is its Value.
		/// </summary>
		protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<DesignerViewModel.ShankStyle> collection, NativeLayouts.ShankStyleNativeValue* spValue)
		{
			// The first pointer-sized field of the native element is read as the element's host
			// model, and that model's Value is added.
			collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<DesignerViewModel.ShankStyle>("Value"));
		}

		protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<DesignerViewModel.ShankStyle> collection, NativeLayouts.ShankStyleNativeValue* spValue)
		{
			// ObservableCollection.Remove drops only the first equal entry, so if the list holds a
			// shank style twice, one removal leaves one copy.
			collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<DesignerViewModel.ShankStyle>("Value"));
		}
		private void OnAssignValueCommand(string value)
		{
			// Enum.Parse is case-sensitive and accepts a member name or a numeric string; null
			// throws ArgumentNullException and an unknown name throws ArgumentException, and in
			// both cases Value is not assigned.
			this.Value = (DesignerViewModel.ShankStyle)Enum.Parse(typeof(DesignerViewModel.ShankStyle), value);
			GC.KeepAlive(this);
		}
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches end in the base Dispose with the same flag; the finally makes it run
			// even if the step before it throws.
			if (disposing)
			{
				try
				{
					if (!this.m_IsDisposed)
					{
						this.m_IsDisposed = true;
					}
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
