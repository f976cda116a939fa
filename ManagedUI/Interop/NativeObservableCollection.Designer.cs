using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using PelroLin.ViewModels;

namespace ManagedUI.Interop
{
    /// <summary>
    /// This class contains an observable collection that uses a C proxy object
    /// </summary>
	[System.Reflection.DefaultMember("Item")]
	public partial class NativeObservableCollection : ReadOnlyObservableCollection<ToolAssemblyConnectionViewModel.StringValueViewModel>, IDisposable
    {
        unsafe public delegate ToolAssemblyConnectionViewModel.StringValueViewModel ProxyWrapping(IObservableModelProxy* pProxy);

        bool m_IsDisposed = false;
        ProxyWrapping m_ProxyWrapping;
        readonly NativeWrappingHandle m_spWrapping;
        readonly NativeCollectionObserver m_spCollectionObserver;

        unsafe void DisposeManaged()
        {
            if(m_IsDisposed)
                return;
            m_spWrapping.reset();
            m_ProxyWrapping = null;

            // Disconnect from the native model
            unsafe
            {
                Module1.DetachCollectionObserver(m_spCollectionObserver.op_MemberSelection());
            }
            m_spCollectionObserver.reset();

            foreach (var item in ObservableItems)
            {
                 // Stop observing
                var wrapper = item as IDisposable;
                if(wrapper != null)
                    wrapper.Dispose();
            }
 
            if(!m_IsDisposed)
            {
                OnDispose();
                m_IsDisposed = true;
            }
        }
        
        void OnDispose()
        {
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            // If we detached then we do not want to notify changes
            unsafe{
                if(m_spCollectionObserver.GetNativeCollection() != null)
                    base.OnCollectionChanged(args);
            }
        }
        
        /// <summary>
        /// This property exposes the inner observable collection
        /// </summary>
        protected ObservableCollection<ToolAssemblyConnectionViewModel.StringValueViewModel> ObservableItems { get{ return (ObservableCollection<ToolAssemblyConnectionViewModel.StringValueViewModel>)base.Items;}}


        /// <summary>
        /// Destroyer
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            if(disposing)
            {
                try
                {
                    DisposeManaged();                    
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
            else
            {
                OnDispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
