/*
 * Exposes a native result message to the UI through ResultMessageModelBase, adding a message-type
 * enumeration and a Dispose override that ends in base disposal.
 */
using System.Runtime.ExceptionServices;
using ManagedUI.Interop;

namespace PelroLin.Interop
{
	public class ResultMessageViewModel : ResultMessageModelBase
	{
		public enum ResultMessageType
		{
			Information,
			Warning,
			Error
		}

		private bool m_IsDisposed;

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing == false)
			{
				base.Dispose(false);
			}
			else
			{
				// The finally runs base disposal whatever happens in the try.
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
		}
	}
}
