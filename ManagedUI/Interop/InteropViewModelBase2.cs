using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
    /// <summary>
    /// Base view-model bound to a native insert designer manager, through the handles
    /// (NativeDesignerManager, NativeDesignerObserver).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public unsafe partial class InteropViewModelBase2 : IViewModelBase, IDisposable
    {
        private PropertyChangedEventHandler m_PropertyChanged;
        protected readonly global::NativeDesignerManager m_spNativeModel;
        protected bool m_InPropertyDestroyer;
        private readonly global::NativeDesignerObserver m_spModelObserver;
        private Action m_PropertyDestroyer;

        /// <summary>
        /// Holds the native model and observes it: each change of a host value is raised under
        /// its name.
        /// </summary>
        protected InteropViewModelBase2(global::IInsertDesignerManager* model)
        {
            m_spNativeModel = new global::NativeDesignerManager(model);
            m_spModelObserver = new global::NativeDesignerObserver(global::Module1.Observe<InsertDesignerObserverTarget>(model, RaisePropertyChanged));
        }

        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChanged, value);
            }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = m_PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Pointer to the native model.
        /// </summary>
        [Browsable(false)]
        public global::IInsertDesignerManager* RawNativeModel
        {
            get { return m_spNativeModel.GetDesignerManager(); }
        }

        /// <summary>
        /// Registers a method that releases a property when this viewmodel is destroyed. A method is registered only once.
        /// </summary>
        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            if (m_PropertyDestroyer == null || Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
            {
                m_PropertyDestroyer = (Action)Delegate.Combine(m_PropertyDestroyer, destroyer);
            }
        }

        /// <summary>
        /// Releases every registered property and lets go of the native model; then the observer
        /// and the model handles are disposed, each even if the step before throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Action propertyDestroyer = m_PropertyDestroyer;
                    m_PropertyDestroyer = null;
                    propertyDestroyer?.Invoke();
                    m_spNativeModel.reset();
                }
                finally
                {
                    try
                    {
                        m_spModelObserver.Dispose();
                    }
                    finally
                    {
                        m_spNativeModel.Dispose();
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
