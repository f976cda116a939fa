/*
 * Mirrors a host collection as a read-only observable list of definition view models. The
 * constructor registers a wrapping delegate and a native items observer, which is handed the inner
 * writable list. OnCollectionChanged forwards events only while the observer pointer is non-null.
 * DestroyCollection tears down the wrapping, the observer and each item view model, and Dispose
 * then disposes both handles.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using PelroLin.ViewModels;

namespace ManagedUI.Interop;

[DefaultMember("Item")]
public partial class InsertDefinitionReferenceCollection : ReadOnlyObservableCollection<InsertDefinitionReferenceViewModel>, IDisposable
{
    /// <summary>
    /// Turns a host item proxy into the view model that is stored in the list.
    /// </summary>
    public unsafe delegate InsertDefinitionReferenceViewModel ProxyWrapping(IObservableModelProxy* proxy);

    private bool m_IsDisposed;

    private ProxyWrapping m_ProxyWrapping;

    private readonly WrappingHandle m_spWrapping;

    private readonly CollectionObserverHandle m_spCollectionObserver;

    /// <summary>
    /// Holds one definition view model per object of the host's collection, in its order, and
    /// follows the host's inserts and removals.
    /// </summary>
    public unsafe InsertDefinitionReferenceCollection(NativeStub54* collection)
        : base(new ObservableCollection<InsertDefinitionReferenceViewModel>())
    {
        // Kept in a field as well as passed to Wrap; DestroyCollection drops it only after
        // resetting the wrapping handle.
        m_ProxyWrapping = proxy => new InsertDefinitionReferenceViewModel(proxy);
        m_spWrapping = new WrappingHandle(Module1.Wrap<NativeLayouts.NativeBuffer64>(m_ProxyWrapping));
        // The observer gets ObservableItems, the writable list behind this read-only view, plus
        // the pointer from m_spWrapping, so m_spWrapping has to be built first.
        m_spCollectionObserver = new CollectionObserverHandle(Module1.ObserveItems<InsertDefinitionCollectionObserver, InsertDefinitionReferenceViewModel>(collection, m_spWrapping.get(), ObservableItems));
    }

    private unsafe void DestroyCollection()
    {
        // A second call returns here, so teardown and item disposal run at most once.
        if (m_IsDisposed)
        {
            return;
        }
        m_spWrapping.reset();
        m_ProxyWrapping = null;
        Module1.Release(m_spCollectionObserver.op_MemberSelection());
        m_spCollectionObserver.reset();
        // Runs after the observer has been released and reset, and disposes each non-null item
        // still in the list.
        foreach (InsertDefinitionReferenceViewModel current in ObservableItems)
        {
            InsertDefinitionReferenceViewModel insertDefinitionReferenceViewModel = current;
            if (current != null)
            {
                ((IDisposable)insertDefinitionReferenceViewModel).Dispose();
            }
        }
        if (!m_IsDisposed)
        {
            FinalizeCollection();
            m_IsDisposed = true;
        }
    }

    private void FinalizeCollection()
    {
    }

    protected override unsafe void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
    {
        if (m_spCollectionObserver.get() != null)
        {
            base.OnCollectionChanged(args);
        }
    }

    /// <summary>
    /// The cast holds because the constructor passed an ObservableCollection to the base, which
    /// exposes it as Items.
    /// </summary>
    protected ObservableCollection<InsertDefinitionReferenceViewModel> ObservableItems => (ObservableCollection<InsertDefinitionReferenceViewModel>)(object)base.Items;

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            try
            {
                DestroyCollection();
                return;
            }
            finally
            {
                // The nested finally blocks dispose the observer handle and then the wrapping
                // handle even if DestroyCollection or the first Dispose throws; the return inside
                // the try still runs them.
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
        FinalizeCollection();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
