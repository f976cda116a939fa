using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using QuameFen.MVVM;
using ManagedUI.Interop;


namespace PelroLin.ViewModels
{
    public partial class ToolAssemblyConnectionViewModel : NativeViewModelBase2
    {
		bool m_IsDisposed;

		System.Windows.Input.ICommand m_ConnectionPlaneSelectFaceCommand;
        
        [DisplayName("ConnectionPlaneSelectFaceCommand")]
		public System.Windows.Input.ICommand ConnectionPlaneSelectFaceCommand { get { return m_ConnectionPlaneSelectFaceCommand; } }
        
        void DestroyConnectionPlaneSelectFaceCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ConnectionPlaneSelectFaceCommand;
            m_ConnectionPlaneSelectFaceCommand = null;
            RaisePropertyChanged("ConnectionPlaneSelectFaceCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_ConnectionPlaneSelectNamedPlaneCommand;
        
        [DisplayName("ConnectionPlaneSelectNamedPlaneCommand")]
		public System.Windows.Input.ICommand ConnectionPlaneSelectNamedPlaneCommand { get { return m_ConnectionPlaneSelectNamedPlaneCommand; } }
        
        void DestroyConnectionPlaneSelectNamedPlaneCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ConnectionPlaneSelectNamedPlaneCommand;
            m_ConnectionPlaneSelectNamedPlaneCommand = null;
            RaisePropertyChanged("ConnectionPlaneSelectNamedPlaneCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_ReselectConnectionLocationPointCommand;
        
        [DisplayName("ReselectConnectionLocationPointCommand")]
		public System.Windows.Input.ICommand ReselectConnectionLocationPointCommand { get { return m_ReselectConnectionLocationPointCommand; } }
        
        void DestroyReselectConnectionLocationPointCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ReselectConnectionLocationPointCommand;
            m_ReselectConnectionLocationPointCommand = null;
            RaisePropertyChanged("ReselectConnectionLocationPointCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_SelectConnectionOffsetCommand;
        
        [DisplayName("SelectConnectionOffsetCommand")]
		public System.Windows.Input.ICommand SelectConnectionOffsetCommand { get { return m_SelectConnectionOffsetCommand; } }
        
        void DestroySelectConnectionOffsetCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_SelectConnectionOffsetCommand;
            m_SelectConnectionOffsetCommand = null;
            RaisePropertyChanged("SelectConnectionOffsetCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_EditConnectionTypeCommand;
        
        [DisplayName("EditConnectionTypeCommand")]
		public System.Windows.Input.ICommand EditConnectionTypeCommand { get { return m_EditConnectionTypeCommand; } }
        
        void DestroyEditConnectionTypeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_EditConnectionTypeCommand;
            m_EditConnectionTypeCommand = null;
            RaisePropertyChanged("EditConnectionTypeCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_DeleteConnectionTypeCommand;
        
        [DisplayName("DeleteConnectionTypeCommand")]
		public System.Windows.Input.ICommand DeleteConnectionTypeCommand { get { return m_DeleteConnectionTypeCommand; } }
        
        void DestroyDeleteConnectionTypeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_DeleteConnectionTypeCommand;
            m_DeleteConnectionTypeCommand = null;
            RaisePropertyChanged("DeleteConnectionTypeCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_ResetConnectionTypesCommand;
        
        [DisplayName("ResetConnectionTypesCommand")]
		public System.Windows.Input.ICommand ResetConnectionTypesCommand { get { return m_ResetConnectionTypesCommand; } }
        
        void DestroyResetConnectionTypesCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ResetConnectionTypesCommand;
            m_ResetConnectionTypesCommand = null;
            RaisePropertyChanged("ResetConnectionTypesCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_AddConnectionTypeCommand;
        
        [DisplayName("AddConnectionTypeCommand")]
		public System.Windows.Input.ICommand AddConnectionTypeCommand { get { return m_AddConnectionTypeCommand; } }
        
        void DestroyAddConnectionTypeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_AddConnectionTypeCommand;
            m_AddConnectionTypeCommand = null;
            RaisePropertyChanged("AddConnectionTypeCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_CancelAddConnectionTypeCommand;
        
        [DisplayName("CancelAddConnectionTypeCommand")]
		public System.Windows.Input.ICommand CancelAddConnectionTypeCommand { get { return m_CancelAddConnectionTypeCommand; } }
        
        void DestroyCancelAddConnectionTypeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_CancelAddConnectionTypeCommand;
            m_CancelAddConnectionTypeCommand = null;
            RaisePropertyChanged("CancelAddConnectionTypeCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_EditConnectionSizeCommand;
        
        [DisplayName("EditConnectionSizeCommand")]
		public System.Windows.Input.ICommand EditConnectionSizeCommand { get { return m_EditConnectionSizeCommand; } }
        
        void DestroyEditConnectionSizeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_EditConnectionSizeCommand;
            m_EditConnectionSizeCommand = null;
            RaisePropertyChanged("EditConnectionSizeCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_DeleteConnectionSizeCommand;
        
        [DisplayName("DeleteConnectionSizeCommand")]
		public System.Windows.Input.ICommand DeleteConnectionSizeCommand { get { return m_DeleteConnectionSizeCommand; } }
        
        void DestroyDeleteConnectionSizeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_DeleteConnectionSizeCommand;
            m_DeleteConnectionSizeCommand = null;
            RaisePropertyChanged("DeleteConnectionSizeCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_ResetConnectionSizesCommand;
        
        [DisplayName("ResetConnectionSizesCommand")]
		public System.Windows.Input.ICommand ResetConnectionSizesCommand { get { return m_ResetConnectionSizesCommand; } }
        
        void DestroyResetConnectionSizesCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ResetConnectionSizesCommand;
            m_ResetConnectionSizesCommand = null;
            RaisePropertyChanged("ResetConnectionSizesCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_AddConnectionSizeCommand;
        
        [DisplayName("AddConnectionSizeCommand")]
		public System.Windows.Input.ICommand AddConnectionSizeCommand { get { return m_AddConnectionSizeCommand; } }
        
        void DestroyAddConnectionSizeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_AddConnectionSizeCommand;
            m_AddConnectionSizeCommand = null;
            RaisePropertyChanged("AddConnectionSizeCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_CancelAddConnectionSizeCommand;
        
        [DisplayName("CancelAddConnectionSizeCommand")]
		public System.Windows.Input.ICommand CancelAddConnectionSizeCommand { get { return m_CancelAddConnectionSizeCommand; } }
        
        void DestroyCancelAddConnectionSizeCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_CancelAddConnectionSizeCommand;
            m_CancelAddConnectionSizeCommand = null;
            RaisePropertyChanged("CancelAddConnectionSizeCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_ConnectionPlaneNameGotFocusCommand;
        
        [DisplayName("ConnectionPlaneNameGotFocusCommand")]
		public System.Windows.Input.ICommand ConnectionPlaneNameGotFocusCommand { get { return m_ConnectionPlaneNameGotFocusCommand; } }
        
        void DestroyConnectionPlaneNameGotFocusCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ConnectionPlaneNameGotFocusCommand;
            m_ConnectionPlaneNameGotFocusCommand = null;
            RaisePropertyChanged("ConnectionPlaneNameGotFocusCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        System.Windows.Input.ICommand m_ConnectionPlaneNameLostFocusCommand;
        
        [DisplayName("ConnectionPlaneNameLostFocusCommand")]
		public System.Windows.Input.ICommand ConnectionPlaneNameLostFocusCommand { get { return m_ConnectionPlaneNameLostFocusCommand; } }
        
        void DestroyConnectionPlaneNameLostFocusCommandProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ConnectionPlaneNameLostFocusCommand;
            m_ConnectionPlaneNameLostFocusCommand = null;
            RaisePropertyChanged("ConnectionPlaneNameLostFocusCommand");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        EditableStringViewModel m_ConnectionName;
        
        
        void DestroyConnectionNameProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ConnectionName;
            m_ConnectionName = null;
            RaisePropertyChanged("ConnectionName");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        EditableStringViewModel m_ConnectionPlaneName;
        
        
        void DestroyConnectionPlaneNameProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ConnectionPlaneName;
            m_ConnectionPlaneName = null;
            RaisePropertyChanged("ConnectionPlaneName");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        
        NativeObservableCollection m_ConnectionTypes;
        
        public NativeObservableCollection ConnectionTypes
        {
            get
            {
                return m_ConnectionTypes;
            }
        }
        
        void DestroyConnectionTypesProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ConnectionTypes;
            m_ConnectionTypes = null;
            RaisePropertyChanged("ConnectionTypes");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        
        NativeObservableCollection m_ConnectionSizes;
        
        public NativeObservableCollection ConnectionSizes
        {
            get
            {
                return m_ConnectionSizes;
            }
        }
        
        void DestroyConnectionSizesProperty()
        {
            m_InPropertyDestroyer = true;
            var oldValue = m_ConnectionSizes;
            m_ConnectionSizes = null;
            RaisePropertyChanged("ConnectionSizes");
            (oldValue as IDisposable)?.Dispose();
            GC.KeepAlive(this);
        }
        
        string m_AddConnectionTypeName = default(string);
        
		public string AddConnectionTypeName {
			get { return m_AddConnectionTypeName; }
			set
			{
                if (m_AddConnectionTypeName != value)
                {
				    m_AddConnectionTypeName = value;
				    RaisePropertyChanged("AddConnectionTypeName");
                }
			}
		}
        
        Boolean m_IsAddConnectionTypePopupOpen = (Boolean)false;
        
		public Boolean IsAddConnectionTypePopupOpen {
			get { return m_IsAddConnectionTypePopupOpen; }
			set
			{
                if (m_IsAddConnectionTypePopupOpen != value)
                {
				    m_IsAddConnectionTypePopupOpen = value;
				    RaisePropertyChanged("IsAddConnectionTypePopupOpen");
                }
			}
		}
        
        string m_AddConnectionSizeName = default(string);
        
		public string AddConnectionSizeName {
			get { return m_AddConnectionSizeName; }
			set
			{
                if (m_AddConnectionSizeName != value)
                {
				    m_AddConnectionSizeName = value;
				    RaisePropertyChanged("AddConnectionSizeName");
                }
			}
		}
        
        Boolean m_IsAddConnectionSizePopupOpen = (Boolean)false;
        
		public Boolean IsAddConnectionSizePopupOpen {
			get { return m_IsAddConnectionSizePopupOpen; }
			set
			{
                if (m_IsAddConnectionSizePopupOpen != value)
                {
				    m_IsAddConnectionSizePopupOpen = value;
				    RaisePropertyChanged("IsAddConnectionSizePopupOpen");
                }
			}
		}
        
        Int32 m_EditingConnectionTypeIndex = (Int32)0;
        
		Int32 m_EditingConnectionSizeIndex = (Int32)0;
        
        Boolean CanAddConnectionTypeCommand()
        {
            return AddConnectionTypeName != String.Empty;
        }
        
        void OnCancelAddConnectionTypeCommand()
        {
            AddConnectionTypeName = String.Empty;
            m_EditingConnectionTypeIndex = -1;
        }
        
        Boolean CanAddConnectionSizeCommand()
        {
            return AddConnectionSizeName != String.Empty;
        }
        
        void OnCancelAddConnectionSizeCommand()
        {
            AddConnectionSizeName = String.Empty;
            m_EditingConnectionSizeIndex = -1;
        }
        
		public partial class StringValueViewModel : NativeModelViewModel
		{
			bool m_IsDisposed;

			[HandleProcessCorruptedStateExceptions()]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
			{
				if (disposing)
				{
					try
					{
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
						base.Dispose(false);
					}
				}
			}
		}
		
		
		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
		{
			if (disposing)
			{
				
				try
				{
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
					base.Dispose(false);
				}
			}
		}
    }
}
