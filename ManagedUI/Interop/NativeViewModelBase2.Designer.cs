using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using QuameFen.MVVM;
namespace ManagedUI.Interop
{
    /// <summary>
    /// A ViewModel that wraps the C++ native model and its providers.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class NativeViewModelBase2 : IViewModelBase, IDisposable
    {
        #region NativeViewModelBase2 Members
        #region Field Declarations
        public static string IsInvalidPropertyName;

        public static string ErrorSeverity;
        public static string WarningSeverity;
        public static string InformationSeverity;

        protected readonly NativeModelHandle2 m_spNativeModel;
        unsafe protected IObservableModelProxy* m_pModelProxy;
        protected bool m_InPropertyDestroyer;
        readonly NativeModelObserver m_spModelObserver;
        bool m_IsDisposed;
        #endregion Field Declarations
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var evt = PropertyChanged;
            if(evt != null)
            {
                evt(sender, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// Occurs when the validation errors have changed for a property or for the entire entity.
        /// </summary>
        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Raises the <see cref="E:ErrorsChanged"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DataErrorsChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void raise_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            var evt = ErrorsChanged;
            if(evt != null)
            {
                evt(sender, e);
            }
        }

        /// <summary>
        /// Backing store for the underlying model object within the controller
        /// hierarchy and can be null.
        /// </summary>
        [Browsable(false)]
        public unsafe IToolAssemblyConnection* RawNativeModel
        {
            get 
            { 
                unsafe
                {
                    var rawNative = m_spNativeModel.GetNativeModel();
                    GC.KeepAlive(this);
                    return rawNative;
                }
            }
        }
        // Registered property destroyers
        Action m_PropertyDestroyer = null;


        /// <summary>
        /// Registers optional destroyers specific to this instances property bindings
        /// </summary>
        protected void RegisterPropertyDestroyer(Action destroyer)
        {
            if(m_PropertyDestroyer == null || 
               System.Array.LastIndexOf(m_PropertyDestroyer.GetInvocationList(), destroyer) == -1)
                m_PropertyDestroyer += destroyer;
            GC.KeepAlive(this);
        }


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
            GC.KeepAlive(this);
        }
        #endregion //NativeViewModelBase2 Members


        public void RaiseErrorsChanged(string propertyName)
        {
            this.raise_ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }


        unsafe protected void InitializeCollection(ref NativeObservableCollection field, NativeWord48* collection)
        {
            field = new NativeObservableCollection((NativeStub77*)collection);
        }
    }
}
