namespace PelroLin.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Input;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using ManagedUI.Interop;
    
    /// <summary>
    /// ViewModel for ToolItemConnection.    
    /// </summary>
    public class ToolItemConnectionViewModel : ToolItemConnectionModelBase
    {
        private bool m_IsDisposed = false;
        private ICommand m_ConnectionPlaneSelectFaceCommand;
        private ICommand m_ConnectionPlaneSelectNamedPlaneCommand;
        private ICommand m_ReselectConnectionLocationPointCommand;
        private ICommand m_ResetConnectionTypesCommand;
        private ICommand m_ResetConnectionSizesCommand;
        private ICommand m_ConnectionPlaneNameGotFocusCommand;
        private ICommand m_ConnectionPlaneNameLostFocusCommand;
        private EditableCatalogItemListViewModel m_ConnectionTypes;
        private EditableCatalogItemListViewModel m_ConnectionSizes;
        
        private void ReleaseManagedResources()
        {
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }        
        }
        
        private void ReleaseNativeResources()
        {
        }
        
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseManagedResources();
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
                    ReleaseNativeResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        
        [global::System.ComponentModel.DisplayName("ConnectionPlaneSelectFaceCommand")]
        public ICommand ConnectionPlaneSelectFaceCommand
        {
            get
            {
                return m_ConnectionPlaneSelectFaceCommand;
            }
        }
        
        private void DestroyConnectionPlaneSelectFaceCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand property_75 = m_ConnectionPlaneSelectFaceCommand;
            m_ConnectionPlaneSelectFaceCommand = default(ICommand);
            RaisePropertyChanged("ConnectionPlaneSelectFaceCommand");
            IDisposable dispProperty_75 = property_75 as IDisposable;
            if (dispProperty_75 != null)
            {
                dispProperty_75.Dispose();
            }
            System.GC.KeepAlive(this);
        }
        
        [global::System.ComponentModel.DisplayName("ConnectionPlaneSelectNamedPlaneCommand")]
        public ICommand ConnectionPlaneSelectNamedPlaneCommand
        {
            get
            {
                return m_ConnectionPlaneSelectNamedPlaneCommand;
            }
        }
        
        private void DestroyConnectionPlaneSelectNamedPlaneCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand property_76 = m_ConnectionPlaneSelectNamedPlaneCommand;
            m_ConnectionPlaneSelectNamedPlaneCommand = default(ICommand);
            RaisePropertyChanged("ConnectionPlaneSelectNamedPlaneCommand");
            IDisposable dispProperty_76 = property_76 as IDisposable;
            if (dispProperty_76 != null)
            {
                dispProperty_76.Dispose();
            }
            System.GC.KeepAlive(this);
        }
        
        [global::System.ComponentModel.DisplayName("ReselectConnectionLocationPointCommand")]
        public ICommand ReselectConnectionLocationPointCommand
        {
            get
            {
                return m_ReselectConnectionLocationPointCommand;
            }
        }
        
        private void DestroyReselectConnectionLocationPointCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand property_77 = m_ReselectConnectionLocationPointCommand;
            m_ReselectConnectionLocationPointCommand = default(ICommand);
            RaisePropertyChanged("ReselectConnectionLocationPointCommand");
            IDisposable dispProperty_77 = property_77 as IDisposable;
            if (dispProperty_77 != null)
            {
                dispProperty_77.Dispose();
            }
            System.GC.KeepAlive(this);
        }
        
        [global::System.ComponentModel.DisplayName("ResetConnectionTypesCommand")]
        public ICommand ResetConnectionTypesCommand
        {
            get
            {
                return m_ResetConnectionTypesCommand;
            }
        }
        
        private void DestroyResetConnectionTypesCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand property_78 = m_ResetConnectionTypesCommand;
            m_ResetConnectionTypesCommand = default(ICommand);
            RaisePropertyChanged("ResetConnectionTypesCommand");
            IDisposable dispProperty_78 = property_78 as IDisposable;
            if (dispProperty_78 != null)
            {
                dispProperty_78.Dispose();
            }
            System.GC.KeepAlive(this);
        }
        
        [global::System.ComponentModel.DisplayName("ResetConnectionSizesCommand")]
        public ICommand ResetConnectionSizesCommand
        {
            get
            {
                return m_ResetConnectionSizesCommand;
            }
        }
        
        private void DestroyResetConnectionSizesCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand property_79 = m_ResetConnectionSizesCommand;
            m_ResetConnectionSizesCommand = default(ICommand);
            RaisePropertyChanged("ResetConnectionSizesCommand");
            IDisposable dispProperty_79 = property_79 as IDisposable;
            if (dispProperty_79 != null)
            {
                dispProperty_79.Dispose();
            }
            System.GC.KeepAlive(this);
        }
        
        [global::System.ComponentModel.DisplayName("ConnectionPlaneNameGotFocusCommand")]
        public ICommand ConnectionPlaneNameGotFocusCommand
        {
            get
            {
                return m_ConnectionPlaneNameGotFocusCommand;
            }
        }
        
        private void DestroyConnectionPlaneNameGotFocusCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand property_80 = m_ConnectionPlaneNameGotFocusCommand;
            m_ConnectionPlaneNameGotFocusCommand = default(ICommand);
            RaisePropertyChanged("ConnectionPlaneNameGotFocusCommand");
            IDisposable dispProperty_80 = property_80 as IDisposable;
            if (dispProperty_80 != null)
            {
                dispProperty_80.Dispose();
            }
            System.GC.KeepAlive(this);
        }
        
        [global::System.ComponentModel.DisplayName("ConnectionPlaneNameLostFocusCommand")]
        public ICommand ConnectionPlaneNameLostFocusCommand
        {
            get
            {
                return m_ConnectionPlaneNameLostFocusCommand;
            }
        }
        
        private void DestroyConnectionPlaneNameLostFocusCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand property_81 = m_ConnectionPlaneNameLostFocusCommand;
            m_ConnectionPlaneNameLostFocusCommand = default(ICommand);
            RaisePropertyChanged("ConnectionPlaneNameLostFocusCommand");
            IDisposable dispProperty_81 = property_81 as IDisposable;
            if (dispProperty_81 != null)
            {
                dispProperty_81.Dispose();
            }
            System.GC.KeepAlive(this);
        }
        
        private void DestroyConnectionTypesProperty()
        {
            m_InPropertyDestroyer = true;
            EditableCatalogItemListViewModel property_82 = m_ConnectionTypes;
            m_ConnectionTypes = default(EditableCatalogItemListViewModel);
            RaisePropertyChanged("ConnectionTypes");
            if (property_82 != null)
            {
                property_82.Dispose();
            }
            System.GC.KeepAlive(this);
        }
        
        private void DestroyConnectionSizesProperty()
        {
            m_InPropertyDestroyer = true;
            EditableCatalogItemListViewModel property_83 = m_ConnectionSizes;
            m_ConnectionSizes = default(EditableCatalogItemListViewModel);
            RaisePropertyChanged("ConnectionSizes");
            if (property_83 != null)
            {
                property_83.Dispose();
            }
            System.GC.KeepAlive(this);
        }
    }
}
