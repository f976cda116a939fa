using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ManagedUI.Interop
{
    /// <summary>
    /// Base view-model bound to the native counterpart of a data model (<see cref="ManagedUI.Data.Model"/>).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public unsafe partial class InteropViewModelBase : IViewModelBase, IDisposable
    {
        private PropertyChangedEventHandler m_PropertyChanged;
        protected global::IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        private IntPtr* m_spModelObserver;
        private bool m_IsDisposed;
        private Action m_PropertyDestroyer;

        /// <summary>
        /// Observes the model's counterpart: each change of a host value is raised under its name.
        /// </summary>
        protected InteropViewModelBase(global::ManagedUI.Data.Model model, bool isLightVersion)
        {
            m_pModelProxy = global::NativeHost.Native.Wrap<global::IObservableModelProxy>(model.Native);
            m_spModelObserver = global::Module1.Observe<IntPtr>(m_pModelProxy, RaisePropertyChanged);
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

        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = m_PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the change without going through the overridable <see cref="RaisePropertyChanged"/>.
        /// </summary>
        protected void RaisePropertyChangedPrivate(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The values are read from the native counterpart as they are asked for, so none is loaded
        /// ahead.
        /// </summary>
        protected void InitializeAllPropertyValues(bool isList = false)
        {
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
        /// Releases every registered property once, then stops observing the counterpart.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Action propertyDestroyer = m_PropertyDestroyer;
                m_PropertyDestroyer = null;
                propertyDestroyer?.Invoke();
                global::Module1.Release(m_spModelObserver);
                m_IsDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
