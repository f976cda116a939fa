/*
 * Read-only observable list of ToolAssemblyTreeItemReferenceViewModel items that mirrors a native
 * collection. The constructor builds a delegate that turns each native proxy into a view model and
 * wraps it through Module1.Wrap. It then starts a native observer that fills and updates the inner
 * Items list through that delegate. Dispose resets the wrapping, releases the observer, and then
 * disposes every item.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Reflection;
using PelroLin.Interop;

namespace ManagedUI.Interop
{
  [DefaultMember("Item")]
  public partial class ToolAssemblyTreeItemCollection : ReadOnlyObservableCollection<ToolAssemblyTreeItemReferenceViewModel>, IDisposable
  {
    public unsafe delegate ToolAssemblyTreeItemReferenceViewModel ProxyWrapping(global::IObservableModelProxy *A_0);

    private bool m_IsDisposed;

    /// <summary>
    /// Holding the delegate in a field keeps it reachable for as long as the wrapping handle uses
    /// it.
    /// </summary>
    private ToolAssemblyTreeItemCollection.ProxyWrapping m_ProxyWrapping;

    private readonly global::WrappingHandle m_spWrapping;

    private readonly global::TreeItemCollectionObserverHandle m_spCollectionObserver;

    /// <summary>
    /// One item view model per host item, made through the wrapping delegate; the observer keeps the
    /// items in step with the host list.
    /// </summary>
    public unsafe ToolAssemblyTreeItemCollection(global::NativeHandleM* collection)
      : base(new ObservableCollection<ToolAssemblyTreeItemReferenceViewModel>())
    {
      m_ProxyWrapping = proxy => new ToolAssemblyTreeItemReferenceViewModel(proxy);
      m_spWrapping = new global::WrappingHandle(global::Module1.Wrap<global::NativeLayouts.NativeBuffer64>(m_ProxyWrapping));
      // Items is the writable list behind the read-only base, so the native observer's additions
      // and removals raise collection notifications.
      m_spCollectionObserver = new global::TreeItemCollectionObserverHandle(global::Module1.ObserveItems<NativeCollectionHandle, ToolAssemblyTreeItemReferenceViewModel>(collection, m_spWrapping.get(), (System.Collections.Generic.IList<ToolAssemblyTreeItemReferenceViewModel>)Items));
    }

    private unsafe void DestroyNative()
    {
      if (m_IsDisposed)
      {
        return;
      }
      // The wrapping is reset and the delegate dropped before the observer is released.
      m_spWrapping.reset();
      m_ProxyWrapping = null;
      global::Module1.ReleaseCollectionObserver(m_spCollectionObserver.op_MemberSelection());
      m_spCollectionObserver.op_Assign(null);
      // Every non-null item still in the list is disposed, so the native resources of each item
      // are released along with the collection.
      using (System.Collections.Generic.IEnumerator<ToolAssemblyTreeItemReferenceViewModel> enumerator = GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          ToolAssemblyTreeItemReferenceViewModel item = enumerator.Current;
          if (item != null)
          {
            ((IDisposable)item).Dispose();
          }
        }
      }
      if (!m_IsDisposed)
      {
        FinalizeNative();
        m_IsDisposed = true;
      }
    }

    private void FinalizeNative()
    {
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        try
        {
          DestroyNative();
          // The return runs the finally first, so both handles are disposed even if DestroyNative
          // throws; FinalizeNative below runs only when A_0 is false.
          return;
        }
        finally
        {
          try
          {
            m_spCollectionObserver.Dispose();
          }
          finally
          {
            m_spWrapping.Dispose();
          }
        }
      }
      FinalizeNative();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }
}
