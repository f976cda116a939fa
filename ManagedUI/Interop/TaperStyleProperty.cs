/*
 * Binds a taper style to the host the same way the point-style property does. Value goes through
 * the host under the name Value, the assign command parses a name into a TaperStyle and writes it,
 * and the list callbacks read each element's Value. Dispose runs this class's step and then the
 * base's, with the base call in a finally.
 */
using NativeLayouts;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
	public class TaperStyleProperty : EditableTaperStyleViewModel2
	{
		private bool m_IsDisposed;

		private ICommand m_AssignValueCommand;

		/// <summary>
		/// Creates the assign-value command over the host's editable value.
		/// </summary>
		public unsafe TaperStyleProperty(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle* model)
			: base(model)
		{
			// Registering the command lets disposal through the base clear and dispose it.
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
			// Both branches end in base.Dispose inside a finally, so the base gets its call even
			// if this class's step throws.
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

		[Browsable(false)]
		[DisplayName("AssignValueCommand")]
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
			// The command is cleared and announced before disposal, so bindings stop using it. A
			// command that does not implement IDisposable is only dropped.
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
		public override unsafe PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle Value
		{
			get { return global::NativeHost.Native.Of(RawNativeModel).Get<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle>("Value"); }
			set { global::NativeHost.Native.Of(RawNativeModel)["Value"] = value; }
		}

		/// <summary>
		/// Called by the value observers with one element of the host's list, whose value is its Value.
		/// </summary>
		protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle> collection, NativeCollectionValue* spValue)
		{
			// spValue is dereferenced to the element's host pointer before its Value is read.
			collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle>("Value"));
		}

		protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle> collection, NativeCollectionValue* spValue)
		{
			// Removes the first equal value; if nothing matches, the collection is unchanged.
			collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle>("Value"));
		}

		private void OnAssignValueCommand(string value)
		{
			// The enum type comes from StraightShank.GetType(). "StraightShank" parses to that
			// member, and an unknown or null name throws before Value is written.
			Value = (PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle)Enum.Parse(PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle.StraightShank.GetType(), value);
			GC.KeepAlive(this);
		}
	}
}
