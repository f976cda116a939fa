/*
 * Binds one ModelRendering value to a native host model: reads and writes go through the host's
 * member named Value, and each element of the host's value lists is read the same way. It adds a
 * command that parses a string into a ModelRendering and writes it to the host. The base class's
 * observers call the add and remove overrides below, and the registered destroyer tears the
 * command down.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using static PelroLin.ViewModels.MillToolDesigner.DesignerViewModel;

namespace ManagedUI.Interop
{
	public class ModelRenderingEditor : ModelRenderingEditorBase
	{
		private bool m_IsDisposed;

		private ICommand m_AssignValueCommand;

		/// <summary>
		/// Creates the assign-value command over the host's editable value.
		/// </summary>
		public unsafe ModelRenderingEditor(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableModelRendering* model)
			: base(model)
		{
			// The command takes its parameter as a string, so a binding can pass an enum name
			// straight from markup.
			m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnAssignValueCommand);
			RegisterPropertyDestroyer(DestroyAssignValueCommandProperty);
		}

		[Browsable(false)]
		[DisplayName("AssignValueCommand")]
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
		public override unsafe ModelRendering Value
		{
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<ModelRendering>("Value"); }
			set { global::NativeHost.Native.Of(RawNativeModel)["Value"] = value; }
		}

		/// <summary>
		/// Called by the value observers with one element of the host's list, whose value is its Value.
		/// </summary>
		protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<ModelRendering> collection, SharedValue* spValue)
		{
			// The shared value is read as a pointer to the element's native object, whose Value
			// member supplies the entry to add.
			collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<ModelRendering>("Value"));
		}

		protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<ModelRendering> collection, SharedValue* spValue)
		{
			// Remove matches by enum equality and drops only the first equal entry, so with
			// duplicates one copy stays.
			collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<ModelRendering>("Value"));
		}

		private void DestroyAssignValueCommandProperty()
		{
			m_InPropertyDestroyer = true;
			ICommand assignValueCommand = m_AssignValueCommand;
			// The field is cleared and the change raised before disposal, so bindings drop the
			// command before it is disposed.
			m_AssignValueCommand = null;
			RaisePropertyChanged("AssignValueCommand");
			IDisposable disposable = assignValueCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		private void OnAssignValueCommand(string value)
		{
			// Enum.Parse accepts an enum member name or a numeric string, e.g. "Shaded" gives
			// ModelRendering.Shaded; an unknown name throws ArgumentException and Value is not
			// written.
			Value = (ModelRendering)Enum.Parse(ModelRendering.Shaded.GetType(), value);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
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
					// The base teardown sits in finally, so it still runs if the step above
					// throws.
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
