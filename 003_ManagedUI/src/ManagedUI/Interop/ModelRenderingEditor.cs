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
		/// <summary>
		/// This flag is separate from the base class flag of the same name; each class tracks only
		/// its own disposal.
		/// </summary>
		private bool m_IsDisposed;

		private ICommand m_AssignValueCommand;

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
		/// This auto-property hides the base m_Value field, so code reading the base field does not
		/// see values set here.
		/// </summary>
		public override ModelRendering Value
		{
			get;	set;
		}

		private void DestroyAssignValueCommandProperty()
		{
			m_InPropertyDestroyer = true;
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

		private void OnAssignValueCommand(string value)
		{
			// Enum.Parse is case-sensitive here and throws on null, on empty text or on a name
			// that is not a ModelRendering member; numeric strings are accepted even if no member
			// has that number.
			Value = (ModelRendering)Enum.Parse(ModelRendering.Shaded.GetType(), value);
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The finally makes base.Dispose(true) run even if setting the flag fails.
				try
				{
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
