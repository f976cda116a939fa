/*
 * Adds four host-backed commands to a catalog item list view model and ties their teardown, and
 * that of the native handle, to the base class's dispose path. The constructor captures the list's
 * HostModel in each command's delegate and registers one destroyer per command with the base. Each
 * destroyer nulls its field, raises the change, and then disposes the old command if it is
 * IDisposable. CatalogGradeListViewModel derives from it and adds nothing but its own dispose
 * flag.
 */
using System;
using ManagedUI.Interop;
using ManagedUI;
using System.Windows.Input;

namespace PelroLin.ViewModels
{
    /// <summary>
    /// The base constructor receives the same model pointer, cast to ICatalogItemList.
    /// </summary>
    public class EditableCatalogItemListViewModel : global::PelroLin.ViewModels.CatalogItemListViewModel
    {
        private bool m_IsDisposed = false;
        private System.Windows.Input.ICommand m_AddItemCommand;
        private System.Windows.Input.ICommand m_CancelAddItemCommand;
        private System.Windows.Input.ICommand m_EditItemCommand;
        private System.Windows.Input.ICommand m_DeleteItemCommand;
        /// <summary>
        /// Owns the native list handle made from the same model pointer; it is disposed last in
        /// Dispose(true).
        /// </summary>
        private readonly global::EditableCatalogItemListHandle m_spNativeModel;

        /// <summary>
        /// The host adds (by name), cancels the add, edits and deletes its entries; each command is
        /// released by its destroyer.
        /// </summary>
        public unsafe EditableCatalogItemListViewModel(global::Cnc.Tool.Applets.Observable.IEditableCatalogItemList* model)
            : base((global::Cnc.Tool.Applets.Observable.ICatalogItemList*)model)
        {
            // The HostModel is fetched once and shared by the four delegates below, so every
            // command call goes to the same host model.
            global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
            m_spNativeModel = new global::EditableCatalogItemListHandle(model);
            // The command's string argument is passed on as the name of the item to add.
            m_AddItemCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(name => host.Invoke("AddItem", name));
            // Each destroyer is registered right after its command is made, so every command set
            // here has one.
            RegisterPropertyDestroyer(DestroyAddItemCommandProperty);
            m_CancelAddItemCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("CancelAddItem"));
            RegisterPropertyDestroyer(DestroyCancelAddItemCommandProperty);
            m_EditItemCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(item => host.Invoke("EditItem", item));
            RegisterPropertyDestroyer(DestroyEditItemCommandProperty);
            m_DeleteItemCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(item => host.Invoke("DeleteItem", item));
            RegisterPropertyDestroyer(DestroyDeleteItemCommandProperty);
        }

        /// AddItemCommand property
        /// Add new item command
        /// ICommand
        [global::System.ComponentModel.DisplayNameAttribute("AddItemCommand")]
        public System.Windows.Input.ICommand AddItemCommand
        {
            get
            {
                return m_AddItemCommand;
            }
        }
        /// Destroy the AddItemCommand property
        private void DestroyAddItemCommandProperty()
        {
            // Sets the base class's m_InPropertyDestroyer flag before the change is raised; the
            // flag is not cleared here.
            m_InPropertyDestroyer = true;
            ICommand tmpCommand = m_AddItemCommand;
            // The field is cleared before the change is raised, so a listener that reads
            // AddItemCommand gets null rather than a command about to be disposed.
            m_AddItemCommand = null;
            RaisePropertyChanged("AddItemCommand");
            // The command is disposed only if it implements IDisposable, and only after listeners
            // have been told.
            IDisposable disposableType = tmpCommand as IDisposable;
            if (disposableType != null)
            {
                disposableType.Dispose();
            }
        }
        /// CancelAddItemCommand property
        /// ICommand
        [global::System.ComponentModel.DisplayNameAttribute("CancelAddItemCommand")]
        public System.Windows.Input.ICommand CancelAddItemCommand
        {
            get
            {
                return m_CancelAddItemCommand;
            }
        }
        /// Destroy the CancelAddItemCommand property
        private void DestroyCancelAddItemCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand tmpCommand = m_CancelAddItemCommand;
            m_CancelAddItemCommand = null;
            RaisePropertyChanged("CancelAddItemCommand");
            IDisposable disposableType = tmpCommand as IDisposable;
            if (disposableType != null)
            {
                disposableType.Dispose();
            }
        }
        /// EditItemCommand property
        /// Edit item command
        /// ICommand
        [global::System.ComponentModel.DisplayNameAttribute("EditItemCommand")]
        public System.Windows.Input.ICommand EditItemCommand
        {
            get
            {
                return m_EditItemCommand;
            }
        }
        /// Destroy the EditItemCommand property
        private void DestroyEditItemCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand tmpCommand = m_EditItemCommand;
            m_EditItemCommand = null;
            RaisePropertyChanged("EditItemCommand");
            IDisposable disposableType = tmpCommand as IDisposable;
            if (disposableType != null)
            {
                disposableType.Dispose();
            }
        }
        /// DeleteItemCommand property
        /// Delete item command
        /// ICommand
        [global::System.ComponentModel.DisplayNameAttribute("DeleteItemCommand")]
        public System.Windows.Input.ICommand DeleteItemCommand
        {
            get
            {
                return m_DeleteItemCommand;
            }
        }
        /// Destroy the DeleteItemCommand property
        private void DestroyDeleteItemCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand tmpCommand = m_DeleteItemCommand;
            m_DeleteItemCommand = null;
            RaisePropertyChanged("DeleteItemCommand");
            IDisposable disposableType = tmpCommand as IDisposable;
            if (disposableType != null)
            {
                disposableType.Dispose();
            }
        }

        /// Dispose pattern implementation
        /// @param disposing
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose managed resources
                try
                {
                    // The flag is set on the first call; the steps in the finally blocks run on
                    // every call.
                    if (!m_IsDisposed)
                    {
                        m_IsDisposed = true;
                    }
                }
                finally
                {
                    // Nested finally blocks: the base disposes first, and the native handle is
                    // released even if the base throws.
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        m_spNativeModel.Dispose();
                    }
                }
            }
            else
            {
                // On the finalization path only the base is told; the native handle object is left
                // alone.
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }  // class EditableCatalogItemListViewModel
    /// <summary>
    /// Adds no members but a private dispose flag; everything else comes from
    /// EditableCatalogItemListViewModel.
    /// </summary>
    public class CatalogGradeListViewModel : global::PelroLin.ViewModels.EditableCatalogItemListViewModel
    {
        /// <summary>
        /// Separate from the base class's private m_IsDisposed, so each class tracks its own.
        /// </summary>
        private bool m_IsDisposed = false;

        public unsafe CatalogGradeListViewModel(global::Cnc.Tool.Applets.Observable.IEditableCatalogItemList* model)
            : base(model)
        {
        }

        /// Dispose pattern implementation
        /// @param disposing
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose managed resources
                try
                {
                    if (!m_IsDisposed)
                    {
                        m_IsDisposed = true;
                    }
                }
                finally
                {
                    // Placed in a finally block, so the base's dispose runs even if the flag step
                    // throws.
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
                    base.Dispose(false);
                }
            }
        }
    }  // class CatalogGradeListViewModel
}
