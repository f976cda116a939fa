using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
	/// <summary>
	/// The importer's records: one record view model per record of the host's list, made by the
	/// importer's ProxyWrapping; the items follow the host list. It holds its wrapping and its
	/// observer in the same kind of handles as the records' message lists.
	/// </summary>
	public unsafe partial class ToolItemRecordProxy : ReadOnlyObservableCollection<PelroLin.ViewModels.ToolItemRecordViewModel>, IDisposable
	{
		private bool m_IsDisposed = false;
		private ProxyWrapping m_ProxyWrapping;
		public unsafe delegate PelroLin.ViewModels.ToolItemRecordViewModel ProxyWrapping(global::IObservableModelProxy* modelProxy);
		private readonly global::NativeResultMessageWrapping m_spWrapping;
		private readonly global::NativeResultCollectionObserver m_spCollectionObserver;

		/// <summary>
		/// The size is the importer's; the host list decides how many records there are.
		/// </summary>
		public unsafe ToolItemRecordProxy(global::NativeStub80* collection, ProxyWrapping wrapping, int size)
			: base(new ObservableCollection<PelroLin.ViewModels.ToolItemRecordViewModel>())
		{
			m_ProxyWrapping = wrapping;
			m_spWrapping = new global::NativeResultMessageWrapping(global::Module1.Wrap<global::NativeValue64>(m_ProxyWrapping));
			m_spCollectionObserver = new global::NativeResultCollectionObserver(global::Module1.ObserveItems<NativeResultCollection, PelroLin.ViewModels.ToolItemRecordViewModel>(collection, m_spWrapping.GetPointer(), ObservableItems));
		}

		protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
		{
			// Silent after teardown.
			if (m_spCollectionObserver.GetObserverHandle() != null)
			{
				base.OnCollectionChanged(args);
			}
		}

		protected ObservableCollection<PelroLin.ViewModels.ToolItemRecordViewModel> ObservableItems
		{
			get { return (ObservableCollection<PelroLin.ViewModels.ToolItemRecordViewModel>)Items; }
		}

		/// <summary>
		/// Drops the wrapping, detaches the observer from the host list, then disposes the records.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing && !m_IsDisposed)
			{
				try
				{
					m_spWrapping.reset();
					m_ProxyWrapping = null;
					global::Module1.DetachCollectionObserver(m_spCollectionObserver.op_MemberSelection());
					m_spCollectionObserver.reset();
					foreach (var record in ObservableItems)
					{
						record?.Dispose();
					}
					m_IsDisposed = true;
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
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
