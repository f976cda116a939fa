/*
 * Passes a native catalog item list pointer to its base and adds nothing but its own disposed
 * flag, with disposal forwarded to the base.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

namespace PelroLin.ViewModels
{
	public class CatalogToolMaterialListViewModel : CatalogItemListViewModel
	{
		public unsafe CatalogToolMaterialListViewModel(global::Cnc.Tool.Applets.Observable.ICatalogItemList* model)
			: base(model)
		{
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

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// Sets this class's private flag, which is separate from any flag in the base. The
			// finally calls base.Dispose(true) even if that step throws.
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
					base.Dispose(true);
				}
			}
			else
			{
				// With false, nothing is done here before the call is forwarded to the base.
				try
				{
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		private bool m_IsDisposed;
	}
}
