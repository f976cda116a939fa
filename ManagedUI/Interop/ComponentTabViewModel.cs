/*
 * Wraps the host's component tab in view models for data binding. ComponentTabViewModel builds one
 * child view model for each named host child: the catalog manufacturer list, the tool and offset
 * numbers, compression length, maximum weight and RPM, and the unit system. It registers a
 * destroyer for each child. Each destroyer nulls its field, raises PropertyChanged, then disposes
 * the child. EditableEnumViewModel maps the host's Value to the UnitSystem enum and sets it from a
 * string command. It also supplies the add and remove steps that turn one element of a host list
 * into a UnitSystem.
 */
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
    /// Unit-system editor over IEditableUnitSystem that adds a string-argument command for setting
    /// Value. ComponentTabViewModel.EditableUnitSystemViewModel derives from it.
    /// </summary>
    public class EditableEnumViewModel : EditableUnitSystemViewModel2
    {
        /// <summary>
        /// Marks that Dispose(true) has run; the base dispose call still runs on every call.
        /// </summary>
        private bool m_IsDisposed;

        private ICommand m_AssignValueCommand;

        /// <summary>
        /// Creates the assign-value command over the host's editable unit system.
        /// </summary>
        public unsafe EditableEnumViewModel(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IComponentTab.IEditableUnitSystem* model)
            : base(model)
        {
            // The command's parameter is an enum member name as a string. Its destroyer is
            // registered at once, so the command is released with the other registered properties.
            m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string>(OnAssignValueCommand);
            RegisterPropertyDestroyer(DestroyAssignValueCommandProperty);
        }
        #region AssignValueCommand
        [Browsable(false)]
        [DisplayName("AssignValueCommand")]
        public ICommand AssignValueCommand
        {
            get { return m_AssignValueCommand; }

        }
        
           /// <summary>
           /// The field is cleared before PropertyChanged is raised, so a binding that reads
           /// AssignValueCommand in response gets null instead of a command about to be disposed.
           /// The command is disposed only if it implements IDisposable, and m_InPropertyDestroyer
           /// is left set.
           /// </summary>
           private void DestroyAssignValueCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand command = m_AssignValueCommand;
            m_AssignValueCommand = null;
            
            RaisePropertyChanged("AssignValueCommand");
            
            IDisposable disposable = command as IDisposable;
            if (disposable != null)
                disposable.Dispose();
                // Not part of the if: this runs whether or not the command was disposable.
                GC.KeepAlive(this);
        }
        #endregion

        #region Value

        /// <summary>
        /// The value is the host's, read and written under the name Value; the model observer
        /// raises its changes.
        /// </summary>
        public override unsafe global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem Value
        {
            // Each get reads the host by name again; no copy of the value is kept here.
            get { return global::NativeHost.Native.Of(RawNativeModel).Get<global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem>("Value"); }
            // Writes go straight to the host; this setter raises no change event itself.
            set { global::NativeHost.Native.Of(RawNativeModel)["Value"] = value; }
        }

        /// <summary>
        /// Called by the value observers with one element of the host's list, whose value is its
        /// Value.
        /// </summary>
        protected override unsafe void AddCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem> collection, global::NativeLayouts.NativeValuePointer* spValue)
        {
            // The first pointer in spValue's slot is the host element. That element's Value is
            // read as a UnitSystem and appended, so the collection's order follows the order of
            // the calls.
            collection.Add(global::NativeHost.Native.Of(*(void**)spValue).Get<global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem>("Value"));
        }

        protected override unsafe void RemoveCollectionValue(global::System.Collections.ObjectModel.ObservableCollection<global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem> collection, global::NativeLayouts.NativeValuePointer* spValue)
        {
            // ObservableCollection.Remove drops only the first equal element and returns false
            // without throwing if none matches. With US, US in the collection, one call leaves one
            // US.
            collection.Remove(global::NativeHost.Native.Of(*(void**)spValue).Get<global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem>("Value"));
        }
        #endregion

        private void OnAssignValueCommand(String value)
        {
            // defaultValue is used only for its type. This Enum.Parse overload is case-sensitive:
            // "Metric" or "1" gives Metric, "metric" throws ArgumentException, and null throws
            // ArgumentNullException. A numeric string outside the members, such as "5", parses to
            // (UnitSystem)5 and is still written to the host through Value.
            const global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem defaultValue = global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem.US;
            Value = (global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem)Enum.Parse(defaultValue.GetType(), value);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            if (disposing)
            {
                // The flag is set inside try so that base.Dispose(true) still runs from the
                // finally; the false path goes straight to the base.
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
}

namespace PelroLin.ViewModels.LatheCenterDesigner
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using ManagedUI.Interop;
    
    /// <summary>
    /// View model for the host's component tab. The constructor creates its children, and the
    /// getters below return them.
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
        /// Creates the tab's value view models over the host's component tab; each is released by
        /// its destroyer. The catalog manufacturer list is not created here.
        /// </summary>
        public unsafe ComponentTabViewModel(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IComponentTab* model)
            : base(model)
        {
            // host is the managed wrapper over the tab. Each child is looked up in it by name
            // before being handed to its view model.
            global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
            // The catalog manufacturer list is wrapped as ICatalogManufacturerList and built here
            // like the others. Its destroyer is the first of the seven registered.
            m_CatalogManufacturers = new CatalogManufacturerListViewModel(global::NativeHost.Native.Wrap<global::Cnc.Tool.Applets.Observable.ICatalogManufacturerList>(host.Child("CatalogManufacturers")));
            RegisterPropertyDestroyer(DestroyCatalogManufacturersProperty);
            m_ToolNumber = new global::ManagedUI.Interop.EditableIntViewModel(host.Child("ToolNumber"));
            RegisterPropertyDestroyer(DestroyToolNumberProperty);
            m_ToolOffsetNumber = new global::ManagedUI.Interop.EditableIntViewModel(host.Child("ToolOffsetNumber"));
            RegisterPropertyDestroyer(DestroyToolOffsetNumberProperty);
            m_CompressionLength = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("CompressionLength"));
            RegisterPropertyDestroyer(DestroyCompressionLengthProperty);
            m_MaximumWeight = new global::ManagedUI.Interop.EditableDoubleViewModel(host.Child("MaximumWeight"));
            RegisterPropertyDestroyer(DestroyMaximumWeightProperty);
            m_MaximumRPM = new global::ManagedUI.Interop.EditableIntViewModel(host.Child("MaximumRPM"));
            RegisterPropertyDestroyer(DestroyMaximumRPMProperty);
            // DefineUnitsAs is wrapped as IEditableUnitSystem, the pointer type
            // EditableUnitSystemViewModel takes, and is not passed as a plain child.
            m_DefineUnitsAs = new EditableUnitSystemViewModel(global::NativeHost.Native.Wrap<global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IComponentTab.IEditableUnitSystem>(host.Child("DefineUnitsAs")));
            RegisterPropertyDestroyer(DestroyDefineUnitsAsProperty);
        }

        /// <summary>
        /// Each of these getters returns null once the matching destroyer has run.
        /// </summary>
        public CatalogManufacturerListViewModel CatalogManufacturers
        {
            get { return m_CatalogManufacturers; }
        }

        public global::ManagedUI.Interop.EditableIntViewModel ToolNumber
        {
            get { return m_ToolNumber; }
        }

        public global::ManagedUI.Interop.EditableIntViewModel ToolOffsetNumber
        {
            get { return m_ToolOffsetNumber; }
        }

        public global::ManagedUI.Interop.EditableDoubleViewModel CompressionLength
        {
            get { return m_CompressionLength; }
        }

        public global::ManagedUI.Interop.EditableDoubleViewModel MaximumWeight
        {
            get { return m_MaximumWeight; }
        }

        public global::ManagedUI.Interop.EditableIntViewModel MaximumRPM
        {
            get { return m_MaximumRPM; }
        }

        public global::PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.EditableUnitSystemViewModel DefineUnitsAs
        {
            get { return m_DefineUnitsAs; }
        }

        /// <summary>
        /// Every destroyer below follows the same order. It clears the field, raises
        /// PropertyChanged under the property's name so bindings drop the child, and then disposes
        /// the child. A second call finds null and skips the dispose, but still raises the event.
        /// </summary>
        private void DestroyCatalogManufacturersProperty()
        {
            m_InPropertyDestroyer = true;
            CatalogManufacturerListViewModel viewModel = m_CatalogManufacturers;
            m_CatalogManufacturers = null;
            
            RaisePropertyChanged("CatalogManufacturers");
            
            if (viewModel != null)
                viewModel.Dispose();
                // Outside the if: this runs whether or not a view model was disposed.
                GC.KeepAlive(this);
        }

        /// <summary>
        /// Releases ToolNumber in the same steps as the catalog manufacturer destroyer.
        /// </summary>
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

        /// <summary>
        /// Releases ToolOffsetNumber in the same steps.
        /// </summary>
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

        /// <summary>
        /// Releases CompressionLength in the same steps.
        /// </summary>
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

        /// <summary>
        /// Releases MaximumWeight in the same steps.
        /// </summary>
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

        /// <summary>
        /// Releases MaximumRPM in the same steps.
        /// </summary>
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

        /// <summary>
        /// Releases DefineUnitsAs in the same steps; the unit-system view model's own Dispose then
        /// runs its overrides down to the base.
        /// </summary>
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

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // The flag is set inside try so base.Dispose(true) runs from the finally even if
            // setting it fails; disposing false only forwards to the base.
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
        /// Concrete unit-system editor used for DefineUnitsAs. Over EditableEnumViewModel it adds
        /// only its own disposed flag.
        /// </summary>
        public class EditableUnitSystemViewModel : EditableEnumViewModel
        {
            private bool m_IsDisposed;

            public unsafe EditableUnitSystemViewModel(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IComponentTab.IEditableUnitSystem* model)
                : base(model)
            {
            }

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
        /// Stored as a short. OnAssignValueCommand parses these member names, and since US is 0, a
        /// default UnitSystem is US.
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
