using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using ManagedUI.Interop;

namespace PelroLin.ViewModels;

/// <summary>
/// View model for a result message; all native cleanup is done by the base class.
/// </summary>
public class ResultMessageViewModel : NativeResultMessageViewModelBase
{
    public enum ResultMessageType
    {
        Information,
        Warning,
        Error
    }

    private bool m_IsDisposed;

    /// <summary>
    /// Makes the view model of one message of a host message list.
    /// </summary>
    public unsafe ResultMessageViewModel(IObservableModelProxy* proxy)
        : base((IResultMessage*)proxy)
    {
    }

    /// <summary>
    /// The message text lives in the host under its own name; the model observer raises its
    /// changes.
    /// </summary>
    public unsafe string Message
    {
        get { return global::NativeHost.Native.Of(RawNativeModel).Get<string>("Message"); }
        set { global::NativeHost.Native.Of(RawNativeModel)["Message"] = value; }
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            try
            {
                // Repeated Dispose calls stay harmless here; base cleanup still runs through the
                // finally.
                if (!m_IsDisposed)
                {
                    m_IsDisposed = true;
                }
                return;
            }
            finally
            {
                base.Dispose(true);
            }
        }
        base.Dispose(false);
    }
}
