#pragma warning disable 1591

#region Managed Types

namespace ManagedUI.Interop
{
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    /// <summary>
    /// Exposes a unit-system value as an editable enum whose assign command parses the chosen name
    /// back into the enum.
    /// </summary>
    public class EditableEnumViewModel : EditableUnitSystemViewModel2
    {
        private bool m_IsDisposed;

        private ICommand m_AssignValueCommand;
        #region AssignValueCommand
        [Browsable(false)]
        [DisplayName("AssignValueCommand")]
        public ICommand AssignValueCommand
        {
            get { return m_AssignValueCommand; }

        }
        
           /// <summary>
           /// Clears the field and raises the change before disposing the old command, so bindings
           /// drop it first and never see a disposed command. m_InPropertyDestroyer is set and
           /// never cleared here.
           /// </summary>
           private void DestroyAssignValueCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand command = m_AssignValueCommand;
            m_AssignValueCommand = null;
            
            RaisePropertyChanged("AssignValueCommand");
            
            // Only commands that implement IDisposable are released; plain ones are just dropped.
            IDisposable disposable = command as IDisposable;
            if (disposable != null)
                disposable.Dispose();
                // Keeps this instance reachable until the teardown above has finished.
                GC.KeepAlive(this);
        }
        #endregion

        #region Value

        public override global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem Value
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// The name must match a member exactly, for example "US" or "Metric". Enum.Parse throws on
        /// null, empty or unknown text and leaves Value unchanged. A numeric string such as "1"
        /// also parses, even if no member has that value.
        /// </summary>
        private void OnAssignValueCommand(String value)
        {
            // Used only for its type, so the parse targets the UnitSystem enum.
            const global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem defaultValue = global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem.US;
            Value = (global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem)Enum.Parse(defaultValue.GetType(), value);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The flag only marks this level as disposed. The base call in finally runs even if that
        /// step throws, and on later calls as well.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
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
                // On the finalizer path nothing here is touched; the base class does the unmanaged
                // cleanup.
                base.Dispose(false);
            }
        }
    }
}

namespace PelroLin.ViewModels.LatheCenterDesigner
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using ManagedUI.Interop;
    
    /// <summary>
    /// Component tab of the wizard: tool and offset numbers, compression length, maximum weight and
    /// RPM, and the unit system, each held as an editable child view model.
    /// </summary>
    public class ComponentTabViewModel : ComponentTabModel
    {
        private bool m_IsDisposed;
        private CatalogManufacturerListViewModel m_CatalogManufacturers;
        private global::ManagedUI.Interop.EditableIntViewModel m_ToolNumber;
        private global::ManagedUI.Interop.EditableIntViewModel m_ToolOffsetNumber;
        private global::ManagedUI.Interop.EditableDoubleViewModel m_CompressionLength;
        private global::ManagedUI.Interop.EditableDoubleViewModel m_MaximumWeight;
        private global::ManagedUI.Interop.EditableIntViewModel m_MaximumRPM;
        private global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.EditableUnitSystemViewModel m_DefineUnitsAs;

        /// <summary>
        /// Each destroyer follows the same order: take the field, null it, raise the change, then
        /// dispose the old child. The binding sees null before the child goes away. Calling it
        /// twice disposes nothing the second time.
        /// </summary>
        private void DestroyCatalogManufacturersProperty()
        {
            m_InPropertyDestroyer = true;
            CatalogManufacturerListViewModel viewModel = m_CatalogManufacturers;
            m_CatalogManufacturers = null;
            
            RaisePropertyChanged("CatalogManufacturers");
            
            if (viewModel != null)
                viewModel.Dispose();
                GC.KeepAlive(this);
        }

        private void DestroyToolNumberProperty()
        {
            m_InPropertyDestroyer = true;
            global::ManagedUI.Interop.EditableIntViewModel viewModel = m_ToolNumber;
            m_ToolNumber = null;
            
            RaisePropertyChanged("ToolNumber");
            
            if (viewModel != null)
                viewModel.Dispose();
                GC.KeepAlive(this);
        }

        private void DestroyToolOffsetNumberProperty()
        {
            m_InPropertyDestroyer = true;
            global::ManagedUI.Interop.EditableIntViewModel viewModel = m_ToolOffsetNumber;
            m_ToolOffsetNumber = null;
            
            RaisePropertyChanged("ToolOffsetNumber");
            
            if (viewModel != null)
                viewModel.Dispose();
                GC.KeepAlive(this);
        }

        private void DestroyCompressionLengthProperty()
        {
            m_InPropertyDestroyer = true;
            global::ManagedUI.Interop.EditableDoubleViewModel viewModel = m_CompressionLength;
            m_CompressionLength = null;
            
            RaisePropertyChanged("CompressionLength");
            
            if (viewModel != null)
                viewModel.Dispose();
                GC.KeepAlive(this);
        }

        private void DestroyMaximumWeightProperty()
        {
            m_InPropertyDestroyer = true;
            global::ManagedUI.Interop.EditableDoubleViewModel viewModel = m_MaximumWeight;
            m_MaximumWeight = null;
            
            RaisePropertyChanged("MaximumWeight");
            
            if (viewModel != null)
                viewModel.Dispose();
                GC.KeepAlive(this);
        }

        private void DestroyMaximumRPMProperty()
        {
            m_InPropertyDestroyer = true;
            global::ManagedUI.Interop.EditableIntViewModel viewModel = m_MaximumRPM;
            m_MaximumRPM = null;
            
            RaisePropertyChanged("MaximumRPM");
            
            if (viewModel != null)
                viewModel.Dispose();
                GC.KeepAlive(this);
        }

        private void DestroyDefineUnitsAsProperty()
        {
            m_InPropertyDestroyer = true;
            global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.EditableUnitSystemViewModel viewModel = m_DefineUnitsAs;
            m_DefineUnitsAs = null;
            
            RaisePropertyChanged("DefineUnitsAs");
            
            if (viewModel != null)
                viewModel.Dispose();
                GC.KeepAlive(this);
        }

        /// <summary>
        /// Disposal of the child fields is left to the registered destroyers; this override only
        /// marks the flag and chains to the base.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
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
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Nested so the unit-system editor binds to this tab's own UnitSystem enum; it adds only
        /// its own dispose chain.
        /// </summary>
        public class EditableUnitSystemViewModel : EditableEnumViewModel
        {
            private bool m_IsDisposed;

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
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
                    base.Dispose(false);
                }
            }
        }

        /// <summary>
        /// Stored as a short. US is 0 and is the default of the enum.
        /// </summary>
        public enum UnitSystem : short
        {
            US = 0x00,
            Metric = 0x01,
        }
    }
}

#pragma warning restore 1591

#endregion
