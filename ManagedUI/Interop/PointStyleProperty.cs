/*
 * Binds a point style to the host. Value is read and written through the host under the name
 * Value, and the assign command turns a text name into a PointStyle and writes it there. List
 * elements that the base's value observers hand in are read the same way. Dispose runs this
 * class's step and then the base's; the base call sits in a finally, so it runs even if this step
 * throws.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
	public class PointStyleProperty : PointStylePropertyBase
	{
		private bool m_IsDisposed;

		private ICommand m_AssignValueCommand;

		/// <summary>
		/// Creates the assign-value command over the host's editable value.
		/// </summary>
		public unsafe PointStyleProperty(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditablePointStyle* model)
			: base(model)
		{
			// Registering the command lets disposal clear and dispose it through the base's
			// destroyer list.
			m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnAssignValueCommand);
			RegisterPropertyDestroyer(DestroyAssignValueCommandProperty);
		}

		private void DisposeManaged()
		{
			if (!m_IsDisposed)
			{
				m_IsDisposed = true;
			}
		}

		private void DisposeUnmanaged()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				try
				{
					DisposeManaged();
				}
				finally
				{
					base.Dispose(A_0);
				}
			}
			else
			{
				try
				{
					DisposeUnmanaged();
				}
				finally
				{
					base.Dispose(A_0);
				}
			}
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

		private void DestroyAssignValueCommandProperty()
		{
			m_InPropertyDestroyer = true;
			// The field is cleared and the change raised before disposal, so bindings read null
			// instead of a disposed command. A command that does not implement IDisposable is only
			// dropped.
			ICommand assignValueCommand = m_AssignValueCommand;
			m_AssignValueCommand = null;
			RaisePropertyChanged("AssignValueCommand");
			IDisposable disposable = assignValueCommand as IDisposable;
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
		public override unsafe PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle Value
		{
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle>("Value"); }
			set { global::NativeHost.Native.Of(RawNativeModel)["Value"] = value; }
		}

		/// <summary>
		/// Called by the value observers with one element of the host's list, whose value is its Value.
		/// </summary>
		protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle> collection, global::NativePointStyle* spValue)
		{
			// spValue points at the element's host pointer, which is dereferenced to reach the
			// object whose Value is read.
			collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle>("Value"));
		}

		protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle> collection, global::NativePointStyle* spValue)
		{
			// Remove drops the first equal enum value and does nothing if no match is found.
			collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle>("Value"));
		}

		private void OnAssignValueCommand(string value)
		{
			// Enum.Parse is case-sensitive and accepts a member name or a number. "StandardPoint"
			// sets PointStyle.StandardPoint, while an unknown or null name throws before Value is
			// written.
			Value = (PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle)Enum.Parse(PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.PointStyle.StandardPoint.GetType(), value);
			GC.KeepAlive(this);
		}
	}
}
