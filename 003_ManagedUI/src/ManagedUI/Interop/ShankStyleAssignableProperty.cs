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
			// Same teardown order as the other command destroyers: flag, clear, notify, then
			// dispose.
			this.m_InPropertyDestroyer = true;
			ICommand command = this.m_AssignValueCommand;
			this.m_AssignValueCommand = null;
			this.RaisePropertyChanged("AssignValueCommand");
			IDisposable disposable = command as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}
		public override DesignerViewModel.ShankStyle Value
		{
			get;
			set;
		}
		private void OnAssignValueCommand(string value)
		{
			// Enum.Parse accepts a member name or a numeric string; an unknown name throws
			// ArgumentException, and a number outside the defined members is accepted as is.
			this.Value = (DesignerViewModel.ShankStyle)Enum.Parse(typeof(DesignerViewModel.ShankStyle), value);
			GC.KeepAlive(this);
		}
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Only marks this level as disposed; the base chain always runs from the
					// finally, even if this step throws.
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
