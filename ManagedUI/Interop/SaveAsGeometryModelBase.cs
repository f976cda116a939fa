/*
 * Binds a native save-as-geometry manager to the UI. The constructor wraps the pointer in a holder
 * and starts an observer that calls RaisePropertyChanged with the name of each changed native
 * value. Derived view models register setters for their command and editable int, bool and string
 * properties. Dispose later calls each setter with null to clear and dispose these values, resets
 * the native manager, and then disposes the observer and the holder. HasErrors asks the host,
 * while GetErrors never names any error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class SaveAsGeometryModelBase : 
        INotifyPropertyChanged,
        INotifyDataErrorInfo,
        IDisposable
    {
        protected readonly NativeSaveAsGeometryHolder m_spNativeModel;
        private readonly NativeSaveAsGeometryObserver m_spModelObserverImpl;
        private bool m_IsDisposed;
        private Action<ICommand> m_CommandDestroyer;
        private readonly List<Delegate> m_PropertyDestroyers;

        /// <summary>
        /// Holds the host's manager and observes it: each change of a host value is raised under its
        /// name.
        /// </summary>
        protected unsafe SaveAsGeometryModelBase(ISaveAsGeometryManager* model)
        {
            m_spNativeModel = new NativeSaveAsGeometryHolder(model);
            // Observe receives the same native pointer and, as its callback, RaisePropertyChanged,
            // so native changes reach the PropertyChanged event.
            m_spModelObserverImpl = new NativeSaveAsGeometryObserver(Module1.Observe<NativeSaveAsGeometryObserverImpl>(model, RaisePropertyChanged));
            m_PropertyDestroyers = new List<Delegate>();
        }

        /// <summary>
        /// Whether the manager has errors is the host's verdict; it names no errors per property.
        /// </summary>
        public unsafe bool HasErrors
        {
            get { return NativeHost.Native.Of(RawNativeModel).Get<bool>("HasErrors"); }
        }

        /// <summary>
        /// Returns an empty sequence for every name, null included, so bindings show no
        /// per-property message even when HasErrors is true.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return Array.Empty<object>();
        }

        public unsafe ISaveAsGeometryManager* RawNativeModel
        {
            get
            {
                return m_spNativeModel.GetNativeManager();
            }
        }

        /// <summary>
        /// The int, bool and string overloads share one list. The typed parameter fixes each
        /// setter's argument type, and the setter is then stored as a plain Delegate. Duplicates
        /// are kept, so a setter registered twice runs twice during disposal.
        /// </summary>
        protected void RegisterIntPropertyDestroyer(Action<EditableIntViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
        }

        protected void RegisterBoolPropertyDestroyer(Action<EditableBoolViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
        }

        protected void RegisterStringPropertyDestroyer(Action<EditableStringViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
        }

        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            // Delegate.Combine treats a null chain as empty and appends the setter. One later call
            // with null reaches every registered command setter in registration order.
            m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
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
                        // The chain is set to null once it has been called, so it runs at most
                        // once.
                        m_CommandDestroyer(null);
                        m_CommandDestroyer = null;
                    }

                    // Each setter receives null through DynamicInvoke, which works for any of the
                    // three parameter types.
                    foreach (Delegate deletePropertyHandler in m_PropertyDestroyers)
                    {
                        deletePropertyHandler.DynamicInvoke(new object[] { null });
                    }

                    // The reset happens after all destroyers have run.
                    m_spNativeModel.reset();

                    if (!m_IsDisposed)
                    {
                        m_IsDisposed = true;
                    }
                }
                finally
                {
                    // The observer is disposed before the holder, and each disposal runs even if
                    // an earlier step threw.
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
            // Also serves as the native observer's callback given in the constructor; because it
            // is virtual, an override changes what native changes raise.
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
