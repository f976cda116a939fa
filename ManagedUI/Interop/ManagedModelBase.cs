/*
 * Wraps a host manager pointer for data binding: the constructor stores it in a handle and
 * registers RaisePropertyChanged as the observer's callback, so host changes reach PropertyChanged
 * subscribers. Derived view models read the pointer through RawNativeModel and register their
 * setters as destroyers. Dispose first calls every command and property destroyer with null, then
 * resets the manager handle. Its finally blocks release the observer handle and then the manager
 * handle even if a destroyer throws. Disposing with false does nothing here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Xml.Serialization;
using ManagedUI.Interop;
using System.Security;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ManagedModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        public virtual event PropertyChangedEventHandler PropertyChanged;
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null reference.
            PropertyChangedEventHandler changed = PropertyChanged;
            changed?.Invoke(sender, e);
        }        

        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        [System.Runtime.CompilerServices.SpecialName]
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            EventHandler<DataErrorsChangedEventArgs> changed = ErrorsChanged;
            changed?.Invoke(sender, e);
        }
        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public unsafe ISaveToLibraryManager* RawNativeModel
        {
            get
            {
                var __ret = m_spNativeModel.GetManager();
                // Keeps this instance reachable until the pointer has been read out of the
                // handle's block.
                GC.KeepAlive(this);
                return __ret;
            }
        }
    
        protected readonly SaveToLibraryHandle m_spNativeModel;
        private readonly SaveToLibraryObserverHandle m_spModelObserverImpl;

        private bool m_IsDisposed;
        private Action<System.Windows.Input.ICommand> m_CommandDestroyer;
        private readonly List<Delegate> m_PropertyDestroyers =
            new List<Delegate>();
        
        /// <summary>
        /// Holds the host's manager and observes it: each change of a host value is raised under its
        /// name.
        /// </summary>
        protected unsafe ManagedModelBase(ISaveToLibraryManager* model)
        {
            m_spNativeModel = new SaveToLibraryHandle(model);
            // The method group binds to the most derived override of RaisePropertyChanged, so host
            // notifications pass through that override.
            m_spModelObserverImpl = new SaveToLibraryObserverHandle(Module1.Observe<NativeModelObserver>(model, RaisePropertyChanged));
        }

        /// <summary>
        /// Whether the manager has errors is the host's verdict; it names no errors per property.
        /// </summary>
        public unsafe bool HasErrors
        {
            get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
        }

        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            // Returns an empty sequence for every name, including null or empty, so bindings get
            // no per-property messages even while HasErrors is true.
            return Array.Empty<object>();
        }

        protected void RegisterPropertyDestroyer(Action<EditableBoolViewModel> setter)
        {
            // Stored as a plain Delegate and later called through DynamicInvoke; each non-null set
            // of a property adds another entry, so one setter can appear several times.
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
        }
        
        protected void RegisterCommandDestroyer(Action<System.Windows.Input.ICommand> setter)
        {
            // Setters are chained into one multicast delegate, so the single call in Dispose
            // reaches every registered command setter in registration order.
            m_CommandDestroyer += setter;
            GC.KeepAlive(this);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // With null, each setter clears its field, raises the change and disposes the
                    // old command; null also keeps the setter from registering again while the
                    // chain runs.
                    m_CommandDestroyer?.Invoke(null);
                    m_CommandDestroyer = null;
                    foreach (var propertyDestroyer in m_PropertyDestroyers)
                    {
                        // Repeated entries do no harm, since a second call finds the field already
                        // null and raises nothing; null also stops the setter from adding to the
                        // list being enumerated, which would throw.
                        propertyDestroyer.DynamicInvoke(null as object);
                    }
                    
                    m_spNativeModel.reset();
                    m_IsDisposed = true;
                }

                finally
                {
                    try
                    {
                        // Runs even when a destroyer or the reset throws, and releases the
                        // observer before the manager handle.
                        m_spModelObserverImpl.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_spNativeModel.Dispose();
                        }
                        finally
                        {
                        }
                    }                
                }
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
