/*
 * Presents a native ICommonThreadingParameters to managed UI code as an object raising
 * property-change and data-error notifications, backed by a holder for the native pointer and an
 * observer sharing the model's lifetime. Subclasses register setters through two protected
 * methods; disposal calls each with null, resets the native holder, then disposes the observer and
 * the holder in nested finally blocks so every step runs even when an earlier one throws. The
 * non-disposing path calls an empty method and leaves both holders alone.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace ManagedUI.Interop
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class CommonThreadingParametersModel : INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
    {
        protected readonly CommonThreadingParametersHolder m_spNativeModel;
        private readonly CommonThreadingParametersObserver m_spModelObserverImpl;
        private bool m_IsDisposed;
        /// <summary>
        /// Combined command setters; dispose invokes the whole chain once with null and then clears
        /// the field.
        /// </summary>
        private Action<ICommand> m_CommandDestroyer;
        /// <summary>
        /// Setters called on dispose via DynamicInvoke with a single null argument, so each must
        /// take exactly one parameter.
        /// </summary>
        private readonly System.Collections.Generic.List<Delegate> m_PropertyDestroyers;

        #region INotifyPropertyChanged
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
        {
            // The local copy keeps a handler removed between the null check and the call from
            // causing a null invocation.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(value0, value1);
        }

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region INotifyDataErrorInfo
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Raises this object's ErrorsChanged event.
        /// </summary>
        protected virtual void raise_ErrorsChanged(object value0, DataErrorsChangedEventArgs value1)
        {
            var errorsChanged = ErrorsChanged;
            if (errorsChanged != null)
                errorsChanged(value0, value1);
        }

        /// <summary>
        /// Raises this object's ErrorsChanged event.
        /// </summary>
        public void RaiseErrorsChanged(string propertyName)
        {
            raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Gets the native object.
        /// </summary>
        public unsafe ICommonThreadingParameters* RawNativeModel
        {
            get
            {
                // Reads the pointer from the holder's block each time; nothing is cached on the
                // model.
                var result_ = m_spNativeModel.GetCommonThreadingParameters();
                GC.KeepAlive(this);
                return result_;
            }
        }

        /// <summary>
        /// Stores the setter in the list __dispose walks, where it receives null; an
        /// Action&lt;EditableDoubleViewModel&gt; takes one argument, matching what DynamicInvoke
        /// passes.
        /// </summary>
        protected void RegisterPropertyDestroyer(Action<EditableDoubleViewModel> setter)
        {
            m_PropertyDestroyers.Add(setter);
            GC.KeepAlive(this);
            return;
        }

        protected void RegisterCommandDestroyer(Action<ICommand> setter)
        {
            // Delegate.Combine returns setter alone when the field is null, so registering A then
            // B yields A+B, and dispose calls A(null) then B(null).
            m_CommandDestroyer = (Action<ICommand>)Delegate.Combine(m_CommandDestroyer, setter);
            GC.KeepAlive(this);
            return;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // If a destroyer throws, the finally blocks still dispose the observer and then the
            // holder before the exception propagates.
            if (disposing)
            {
                try
                {
                    __dispose();
                }
                finally
                {

                    try
                    {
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
            else
            {
                __finalize();
            }
            return;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
            return;
        }

        private void __dispose()
        {
            Action<ICommand> commandDestroyer = m_CommandDestroyer;
            if (commandDestroyer != null)
            {
                commandDestroyer(null);
                m_CommandDestroyer = null;
            }
            foreach (var propertyDestroyer in m_PropertyDestroyers)
                propertyDestroyer.DynamicInvoke(new object[] { null });
            // Comes after the destroyers, so every registered setter has received null before the
            // holder is reset.
            m_spNativeModel.reset();
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        private void __finalize()
        {
        }
    }
}
