/*
 * Wraps one native definition reference as a bindable view model with an editable name from the
 * host child "Name" and a local expansion flag. Its Name destroyer joins the base chain, so
 * disposing with true first marks this class's flag, then the base DisposeMembers runs the
 * destroyer, resets the model and the base releases the observer and the handle.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ManagedUI.Interop;

namespace PelroLin.ViewModels
{
    //--------------------------------------------------------------------------
    public class InsertDefinitionReferenceViewModel: NativeBackedViewModel
    {
        /// <summary>
        /// Private to this class and separate from the base's private field of the same name.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Created object is disposed by view model.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Null check is in SetName.")]
        private bool m_IsDisposed = false;

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Created object is disposed by view model.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Null check is in SetName.")]
        private EditableStringViewModel m_Name;

        /// <summary>
        /// Creates the name over the host's definition reference; it is released by its destroyer.
        /// </summary>
        public unsafe InsertDefinitionReferenceViewModel(IObservableModelProxy* proxy)
            : base((IInsertDefinitionReference*)proxy)
        {
            // The proxy pointer is cast to IInsertDefinitionReference* for the base, which stores
            // the same address back as m_pModelProxy; Native.Of then finds the host whose "Name"
            // child backs the name.
            m_Name = new EditableStringViewModel(NativeHost.Native.Of(proxy).Child("Name"));
            // The base ignores a second registration of the same method, so this destroyer runs at
            // most once per chain.
            RegisterPropertyDestroyer(DestroyNameProperty);
        }

        public EditableStringViewModel Name
        {
            get { return m_Name; }
        }

        //----------------------------------------------------------------------
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalize", Justification = "Virtual method in generated code")]
        private void DisposeMembers()
        {
            // Marks only this class's flag; the Dispose override below repeats the same step
            // inline.
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        //----------------------------------------------------------------------
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalize", Justification = "Virtual method in generated code")]
        private void InitializeLate()
        {
        }

        private void DestroyNameProperty()
        {
            // Sets the base flag, then nulls the field before raising Name, so a binding that
            // re-reads it during the event gets null rather than the object about to be disposed.
            m_InPropertyDestroyer = true;
            var sp = m_Name;
            m_Name = null;
            RaisePropertyChanged("Name");
            if (sp != null)
                sp.Dispose();
        }

        /// <summary>
        /// Managed-only state: nothing here reads IsExpanded from or writes it to the native model.
        /// </summary>
        private bool m_IsExpanded = false;
        public bool IsExpanded
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_IsExpanded; }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Raises only on a real change: going from false to true raises once, and a second
                // set to true raises nothing.
                if (m_IsExpanded != value)
                {
                    m_IsExpanded = value;
                    RaisePropertyChanged("IsExpanded");
                }
            }
        }

        //----------------------------------------------------------------------
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalize", Justification = "Virtual method in generated code")]
        [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", MessageId = "m_Name")]
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Set inside try so base.Dispose(true) still runs from the finally; that base
                    // call runs DestroyNameProperty and then releases the native model.
                    if (!m_IsDisposed)
                    {
                        m_IsDisposed = true;
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    // The base does nothing when passed false, so this path releases nothing.
                    base.Dispose(false);
                }
            }
        }

    }
}
