/*
 * Exposes commands and a boolean option to a view for saving to a library manager, built on
 * NativeSaveToLibraryViewModelBase. The two enum commands take a string argument, parse it into
 * LatheType or MillType and store it in LatheTypeOption or MillTypeOption. Each Destroy method
 * clears its field, raises the change and then disposes the old value. Dispose forwards to the
 * base in both modes.
 */
using ManagedUI.Interop;
using System;
using System.ComponentModel;
using System.Windows.Input;
using QuameFen.MVVM;
using QuameFen.Controls;

namespace PelroLin.ViewModels
{
    /// <summary>
    /// A view model class that contains the properties required for saving to library manager commands
    /// <threadsafety static="true" instance="false"/>
    /// </summary>
    public partial class SaveToLibraryManagerViewModel : NativeSaveToLibraryViewModelBase
    {
        /// <summary>
        /// LatheTypeOption Option
        /// </summary>
        public enum LatheType
        {
            /// <summary>
            /// These member names are the strings the lathe option command accepts, so renaming one
            /// changes which arguments parse.
            /// </summary>
            LatheToolAssemblies,
            Inserts,
            Holders
        }

        /// <summary>
        /// MillType Option
        /// </summary>
        public enum MillType
        {
            MillToolAssemblies,
            CuttingItems,
            AdaptiveItems
        }

        private bool m_IsDisposed = false;

        /// <summary>
        /// The command fields hold null until assigned, so the getters can return null.
        /// </summary>
        private ICommand m_SelectLibraryBrowseCommand = default;

        private ICommand m_EnumLatheTypeOptionCommand = default;

        private ICommand m_EnumMillTypeOptionCommand = default;

        private EditableBoolViewModel m_SaveAsHolderAssemblies = default;

        [DisplayName("SelectLibraryBrowseCommand")]
        public ICommand SelectLibraryBrowseCommand
        {
            get { return m_SelectLibraryBrowseCommand; }
        }

        /// <summary>
        /// The field is cleared before the event is raised, so handlers reading the property get
        /// null. The old value is disposed only after those handlers have run.
        /// </summary>
        private void DestroySelectLibraryBrowseCommandProperty()
        {
            // The flag is set here and is not reset by this method.
            m_InPropertyDestroyer = true;
            ICommand destroyValue = m_SelectLibraryBrowseCommand;
            m_SelectLibraryBrowseCommand = default;
            RaisePropertyChanged("SelectLibraryBrowseCommand");
            // An ICommand need not be disposable; only a value that implements IDisposable is
            // disposed.
            if ((destroyValue as IDisposable) is IDisposable destroyDisposable)
                destroyDisposable.Dispose();
        }

        [DisplayName("EnumLatheTypeOptionCommand")]
        public ICommand EnumLatheTypeOptionCommand
        {
            get { return m_EnumLatheTypeOptionCommand; }
        }

        private void DestroyEnumLatheTypeOptionCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand destroyValue = m_EnumLatheTypeOptionCommand;
            m_EnumLatheTypeOptionCommand = default;
            RaisePropertyChanged("EnumLatheTypeOptionCommand");
            if ((destroyValue as IDisposable) is IDisposable destroyDisposable)
                destroyDisposable.Dispose();
        }

        [DisplayName("EnumMillTypeOptionCommand")]
        public ICommand EnumMillTypeOptionCommand
        {
            get { return m_EnumMillTypeOptionCommand; }
        }

        private void DestroyEnumMillTypeOptionCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand destroyValue = m_EnumMillTypeOptionCommand;
            m_EnumMillTypeOptionCommand = default;
            RaisePropertyChanged("EnumMillTypeOptionCommand");
            if ((destroyValue as IDisposable) is IDisposable destroyDisposable)
                destroyDisposable.Dispose();
        }

        private void DestroySaveAsHolderAssembliesProperty()
        {
            m_InPropertyDestroyer = true;
            EditableBoolViewModel destroyValue = m_SaveAsHolderAssemblies;
            m_SaveAsHolderAssemblies = default;
            RaisePropertyChanged("SaveAsHolderAssemblies");
            // A null old value is skipped by the null-conditional call.
            destroyValue?.Dispose();
        }

        /// <summary>
        /// on command to enumerate the lathetype option
        /// </summary>
        /// <param name="value">The LatheType option.</param>
        private void OnEnumLatheTypeOptionCommand(string value)
        {
            // Enum.Parse is case-sensitive and also accepts numbers. "Holders" and "2" both give
            // LatheType.Holders, while "holders" throws ArgumentException and a null value throws
            // ArgumentNullException.
            LatheTypeOption = (LatheType)Enum.Parse(typeof(LatheType), value);
            return;
        }

        /// <summary>
        /// on command to enumerate the milltype option
        /// </summary>
        /// <param name="value">The MillType Option.</param>
        private void OnEnumMillTypeOptionCommand(string value)
        {
            // For example, "CuttingItems" or "1" yields MillType.CuttingItems, while an unknown
            // name throws ArgumentException.
            MillTypeOption = (MillType)Enum.Parse(typeof(MillType), value);
            return;
        }

        /// <summary>
        /// This override only forwards to the base; the Destroy methods above call through it.
        /// </summary>
        public override void RaisePropertyChanged(string propertyName)
        {
            base.RaisePropertyChanged(propertyName);
        }

        #region Partial Methods

        /// <summary>
        /// Partial methods that have no body anywhere are dropped by the language, along with every
        /// call to them.
        /// </summary>
        partial void AfterInitialize();
        partial void BeforeDispose();

        #endregion

        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Both branches run an empty try and pass the caller's flag unchanged to the base in
            // the finally block.
            if (disposing)
            {
                try
                {
                    // Do nothing yet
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
                    // Do nothing yet
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        #endregion
    }
}
