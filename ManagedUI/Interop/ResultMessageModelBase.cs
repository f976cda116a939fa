/*
 * Wraps a native result message for binding: a holder keeps the native pointer, an observer is
 * held beside it, and changes are raised through the PropertyChanged and ErrorsChanged events.
 * Dispose(true) first calls the command destroyer chain and each property destroyer with null,
 * then resets the native message, and finally disposes the observer and then the holder.
 * Dispose(false) does nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ResultMessageModelBase : 
        INotifyPropertyChanged,
        INotifyDataErrorInfo,
        IDisposable
    {
        protected readonly NativeResultMessageHolder m_spNativeModel;
        private readonly NativeResultMessageObserver m_spModelObserverImpl;
        private bool m_IsDisposed;
        /// <summary>
        /// Multicast chain of command setters; Dispose calls it once with null and then drops it.
        /// </summary>
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Holds setters that take different view-model types, hence plain Delegate.
        /// </summary>
        private readonly List<Delegate> m_PropertyDestroyers;

        public unsafe IResultMessage* RawNativeModel
        {
            get
            {
                return m_spNativeModel.GetNativeMessage();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (m_CommandDestroyer != null)
                    {
                        m_CommandDestroyer(null);
                        m_CommandDestroyer = null;
                    }

                    // DynamicInvoke with a one-element array holding null lets one loop call each
                    // setter whatever type it takes; an exception thrown inside one arrives
                    // wrapped in TargetInvocationException.
                    foreach (Delegate deletePropertyHandler in m_PropertyDestroyers)
                    {
                        deletePropertyHandler.DynamicInvoke(new object[] { null });
                    }

                    // The reset comes after the destroyers, so they run while the native message
                    // is still held.
                    m_spNativeModel.reset();

                    if (!m_IsDisposed)
                    {
                        m_IsDisposed = true;
                    }
                }
                finally
                {
                    // The nested finally blocks dispose the observer even if a destroyer or the
                    // reset throws, and dispose the holder even if the observer's disposal throws.
                    try
                    {
                        m_spModelObserverImpl.Dispose();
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
    
        public virtual event PropertyChangedEventHandler PropertyChanged;
        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if(handler != null)
            {
                handler(value0, value1);
            }
        }
        /// <summary>
        /// Triggers the property changed event for the given property.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;
            if(handler != null)
            {
                handler(value0, value1);
            }
        }
        /// <summary>
        /// Triggers the data errors changed event for the given property.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
    }
}
