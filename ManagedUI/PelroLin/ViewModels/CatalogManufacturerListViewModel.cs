/*
 * View model for the catalog manufacturer list. It extends the editable list view model and adds a
 * RestoreDefaultsCommand that tells the host to restore its defaults. It keeps its own handle on
 * the same native pointer and disposes it after the base's Dispose.
 * DestroyRestoreDefaultsCommandProperty, registered as a property destroyer, clears and releases
 * the command.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using ManagedUI.Interop;

namespace PelroLin.ViewModels
{
	public class CatalogManufacturerListViewModel : EditableCatalogItemListViewModel
	{
		/// <summary>
		/// The host restores its default manufacturers; the command is released by its destroyer.
		/// </summary>
		public unsafe CatalogManufacturerListViewModel(global::Cnc.Tool.Applets.Observable.ICatalogManufacturerList* model)
			: base((global::Cnc.Tool.Applets.Observable.IEditableCatalogItemList*)model)
		{
			// The lambda captures this host object, so each run of the command calls into it
			// without looking it up again.
			global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
			// A second owning handle on the same pointer the base received as an editable list.
			this.m_spNativeModel = new global::CatalogManufacturerListHandle(model);
			this.m_RestoreDefaultsCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("RestoreDefaults"));
			this.RegisterPropertyDestroyer(this.DestroyRestoreDefaultsCommandProperty);
		}

		private void __nativeFinalizerBody()
		{
			if (!this.m_IsDisposed)
			{
				this.m_IsDisposed = true;
			}
		}

		private void __managedFinalizerBody()
		{
		}

		[DisplayName("RestoreDefaultsCommand")]
		public ICommand RestoreDefaultsCommand
		{
			get
			{
				return this.m_RestoreDefaultsCommand;
			}
		}

		private void DestroyRestoreDefaultsCommandProperty()
		{
			this.m_InPropertyDestroyer = true;
			// The field is cleared and the change announced before the command is disposed, so a
			// bound view no longer holds it.
			ICommand restoreDefaultsCommand = this.m_RestoreDefaultsCommand;
			this.m_RestoreDefaultsCommand = null;
			this.RaisePropertyChanged("RestoreDefaultsCommand");
			// The command is disposed only if it implements IDisposable; otherwise dropping the
			// reference is all that happens.
			IDisposable disposable = restoreDefaultsCommand as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			// Keeps this instance reachable until the destroyer has finished.
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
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
					// The inner finally frees this class's own handle even if the base's Dispose
					// throws.
					try
					{
						base.Dispose(true);
					}
					finally
					{
						this.m_spNativeModel.Dispose();
					}
				}
			}
			else
			{
				try
				{
				}
				finally
				{
					// With disposing false, nothing is freed at this level.
					base.Dispose(false);
				}
			}
		}

		private bool m_IsDisposed;

		private System.Windows.Input.ICommand m_RestoreDefaultsCommand;

		private readonly global::CatalogManufacturerListHandle m_spNativeModel;
	}
}
