/*
 * Presents the tool's parameter values for a details pane: two lengths as editable doubles and
 * seven text values as editable strings, each built over a named child of the host's parameter
 * model. Every property setter follows one pattern: register a destroyer for a non-null value,
 * store a changed value, raise PropertyChanged under the property name, then dispose the value it
 * replaced. The nested enums give connection and tool kinds their numeric values, and disposal is
 * handed unchanged to the base class.
 */
namespace PelroLin.Interop
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Collections.Specialized;
    using global::System.Linq;
    using global::System.Runtime.ExceptionServices;
    using global::System.Runtime.InteropServices;
     
    using global::ManagedUI.Interop;
     

    
    unsafe public class MillDetailsPaneParametersViewModel : MillDetailsPaneViewModelBase
    {
        #region Enums
        /// <summary>
        /// Values break declaration order: Id to Er run 0 to 3, Tg is 5, Da is declared after Tg
        /// but is 4, Syoz is 6 and Eoc follows as 7. Code that stores or compares these as numbers
        /// depends on the values, not on the order.
        /// </summary>
        public enum LowerConnectionType
        {
            Id = 0,
            Od,
            Chuck,
            Er,

            Tg = 5,

            Da = 4,

            Syoz = 6,

            Eoc,
        }
        
        /// <summary>
        /// Implicit values follow declaration order from Undefined at 0 to OvalFormBarrelMill at
        /// 28. Inserting a member anywhere but the end shifts every later value.
        /// </summary>
        public enum MillToolType
        {
            Undefined = 0,
            CenterDrill,
            SpotDrill,
            StandardDrill,
            RightHandedTap,
            LeftHandedTap,
            Reamer,
            FineBoringTool,
            CounterBore,
            CounterSink,
            FlatEndmill,
            BallNosedEndmill,
            ChamferMill,
            FaceMill,
            SlotMill,
            RadiusMill,
            DoveMill,
            TaperMill,
            LollipopMill,
            BullNosedEndmill,
            EngraveTool,
            BradpointDrill,
            FeedMill,
            ThreadMill,
            BarrelMill,
            TaperFormBarrelMill,
            LensFormBarrelMill,
            LensBarrelMill,
            OvalFormBarrelMill
        }
         
        /// <summary>
        /// Bt to Km run 0 to 7 by declaration order. Generic's explicit 8 is the value it would get
        /// anyway, and it stays 8 even if members are inserted before it.
        /// </summary>
        public enum UpperConnectionType
        {

            Bt = 0,

            Dv,

            Cat,

            Iso,

            Hsk,

            Capto,

            Od,

            Km,

            Generic = 8,
        }
        #endregion
         
        #region Fields
        private bool m_IsDisposed;
        private EditableDoubleViewModel m_OverallLength;
        private EditableDoubleViewModel m_CuttingLength;
        private EditableStringViewModel m_ToolManufacturer;
        private EditableStringViewModel m_Grade;
        private EditableStringViewModel m_ManufacturerToolCode;
        private EditableStringViewModel m_UpperConnectionSize;
        private EditableStringViewModel m_LowerConnectionSize;
        private EditableStringViewModel m_HolderManufacturer;
        private EditableStringViewModel m_CatalogId;
         
        #endregion

        /// <summary>
        /// The pane's values over the host's parameters of the selected item; their setters
        /// register their destroyers.
        /// </summary>
        public MillDetailsPaneParametersViewModel(global::IMillDetailsPaneParameters* model)
            : base(model)
        {
            // One host wrapper serves all nine children; each view model is built around the child
            // looked up by the property's name string.
            global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
            this.OverallLength = new EditableDoubleViewModel(host.Child("OverallLength"));
            this.CuttingLength = new EditableDoubleViewModel(host.Child("CuttingLength"));
            this.ToolManufacturer = new EditableStringViewModel(host.Child("ToolManufacturer"));
            this.Grade = new EditableStringViewModel(host.Child("Grade"));
            this.ManufacturerToolCode = new EditableStringViewModel(host.Child("ManufacturerToolCode"));
            this.UpperConnectionSize = new EditableStringViewModel(host.Child("UpperConnectionSize"));
            this.LowerConnectionSize = new EditableStringViewModel(host.Child("LowerConnectionSize"));
            this.HolderManufacturer = new EditableStringViewModel(host.Child("HolderManufacturer"));
            this.CatalogId = new EditableStringViewModel(host.Child("CatalogId"));
        }
        
        #region Properties
        public EditableDoubleViewModel OverallLength
        {
            get {
                return this.m_OverallLength;
            }
             private set {
                // Only a non-null value registers a destroyer. Teardown calls the destroyer with
                // null, so that call passes through this setter without registering again.
                if (value != null)
                {
                    base.AddDoublePropertyDestroyer(new Action<EditableDoubleViewModel>(v => this.OverallLength = v));
                }
                EditableDoubleViewModel editableDoubleViewModel;
                EditableDoubleViewModel editableDoubleViewModel2 = this.m_OverallLength;
                if (editableDoubleViewModel2 != value)
                {
                    editableDoubleViewModel = editableDoubleViewModel2;
                    this.m_OverallLength = value;
                    // The event is raised while the old value is still undisposed. Its Dispose
                    // comes last, so handlers that read it during the event see a live object.
                    base.RaisePropertyChanged("OverallLength");
                    if (editableDoubleViewModel != null)
                    {
                        editableDoubleViewModel.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public EditableDoubleViewModel CuttingLength {
            get {
                return this.m_CuttingLength;
            }
            private set {
                if (value != null)
                {
                    // Double properties go through AddDoublePropertyDestroyer and string ones
                    // through AddStringPropertyDestroyer, matching the delegate type each takes.
                    base.AddDoublePropertyDestroyer(new Action<EditableDoubleViewModel>(v => this.CuttingLength = v));
                }
                EditableDoubleViewModel editableDoubleViewModel;
                EditableDoubleViewModel editableDoubleViewModel2 = this.m_CuttingLength;
                // Reference comparison: assigning the instance already held does nothing, with no
                // event and no disposal.
                if (editableDoubleViewModel2 != value)
                {
                    editableDoubleViewModel = editableDoubleViewModel2;
                    this.m_CuttingLength = value;
                    base.RaisePropertyChanged("CuttingLength");
                    if (editableDoubleViewModel != null)
                    {
                        editableDoubleViewModel.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public EditableStringViewModel ToolManufacturer {
            get {
                return this.m_ToolManufacturer;
            }
            private set {
                if (value != null)
                {
                    base.AddStringPropertyDestroyer(new Action<EditableStringViewModel>(v => this.ToolManufacturer = v));
                }
                EditableStringViewModel editableStringViewModel;
                EditableStringViewModel editableStringViewModel2 = this.m_ToolManufacturer;
                // In the constructor m_ToolManufacturer is null, so the new value differs. It is
                // stored and ToolManufacturer is raised; nothing is disposed, because the old
                // value is null.
                if (editableStringViewModel2 != value)
                {
                    editableStringViewModel = editableStringViewModel2;
                    this.m_ToolManufacturer = value;
                    base.RaisePropertyChanged("ToolManufacturer");
                    if (editableStringViewModel != null)
                    {
                        editableStringViewModel.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public EditableStringViewModel Grade {
            get {
                return this.m_Grade;
            }
            private set {
                // Teardown trace: the destroyer calls this setter with null, so nothing is
                // registered. m_Grade differs from null, so it is cleared, Grade is raised and the
                // old view model is disposed.
                if (value != null)
                {
                    base.AddStringPropertyDestroyer(new Action<EditableStringViewModel>(v => this.Grade = v));
                }
                EditableStringViewModel editableStringViewModel;
                EditableStringViewModel editableStringViewModel2 = this.m_Grade;
                if (editableStringViewModel2 != value)
                {
                    editableStringViewModel = editableStringViewModel2;
                    this.m_Grade = value;
                    base.RaisePropertyChanged("Grade");
                    if (editableStringViewModel != null)
                    {
                        editableStringViewModel.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public EditableStringViewModel ManufacturerToolCode {
            get {
                return this.m_ManufacturerToolCode;
            }
            private set {
                if (value != null)
                {
                    // The lambda captures this, so each registered destroyer keeps the view model
                    // reachable for as long as the destroyer is held.
                    base.AddStringPropertyDestroyer(new Action<EditableStringViewModel>(v => this.ManufacturerToolCode = v));
                }
                EditableStringViewModel editableStringViewModel;
                EditableStringViewModel editableStringViewModel2 = this.m_ManufacturerToolCode;
                if (editableStringViewModel2 != value)
                {
                    editableStringViewModel = editableStringViewModel2;
                    this.m_ManufacturerToolCode = value;
                    base.RaisePropertyChanged("ManufacturerToolCode");
                    if (editableStringViewModel != null)
                    {
                        // The setter disposes whatever it replaces, so a caller must not keep
                        // using an instance after another has been assigned.
                        editableStringViewModel.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public EditableStringViewModel UpperConnectionSize {
            get {
                return this.m_UpperConnectionSize;
            }
            private set {
                if (value != null)
                {
                    base.AddStringPropertyDestroyer(new Action<EditableStringViewModel>(v => this.UpperConnectionSize = v));
                }
                EditableStringViewModel editableStringViewModel;
                EditableStringViewModel editableStringViewModel2 = this.m_UpperConnectionSize;
                if (editableStringViewModel2 != value)
                {
                    editableStringViewModel = editableStringViewModel2;
                    this.m_UpperConnectionSize = value;
                    // The string must match the property name exactly, because bindings look the
                    // property up by that name.
                    base.RaisePropertyChanged("UpperConnectionSize");
                    if (editableStringViewModel != null)
                    {
                        editableStringViewModel.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public EditableStringViewModel LowerConnectionSize {
            get {
                return this.m_LowerConnectionSize;
            }
            private set {
                if (value != null)
                {
                    // The constructor makes one non-null assignment per property, so each of the
                    // nine properties registers one destroyer during construction.
                    base.AddStringPropertyDestroyer(new Action<EditableStringViewModel>(v => this.LowerConnectionSize = v));
                }
                EditableStringViewModel editableStringViewModel;
                EditableStringViewModel editableStringViewModel2 = this.m_LowerConnectionSize;
                if (editableStringViewModel2 != value)
                {
                    editableStringViewModel = editableStringViewModel2;
                    this.m_LowerConnectionSize = value;
                    base.RaisePropertyChanged("LowerConnectionSize");
                    if (editableStringViewModel != null)
                    {
                        editableStringViewModel.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }

        public EditableStringViewModel HolderManufacturer {
            get {
                return this.m_HolderManufacturer;
            }
            private set {
                if (value != null)
                {
                    base.AddStringPropertyDestroyer(new Action<EditableStringViewModel>(v => this.HolderManufacturer = v));
                }
                EditableStringViewModel editableStringViewModel;
                EditableStringViewModel editableStringViewModel2 = this.m_HolderManufacturer;
                if (editableStringViewModel2 != value)
                {
                    editableStringViewModel = editableStringViewModel2;
                    this.m_HolderManufacturer = value;
                    base.RaisePropertyChanged("HolderManufacturer");
                    if (editableStringViewModel != null)
                    {
                        // If this Dispose throws, the field already holds the new value and the
                        // event has been raised; only the old value's disposal is cut short.
                        editableStringViewModel.Dispose();
                    }
                }
                GC.KeepAlive(this);
            }
        }
        
        public EditableStringViewModel CatalogId {
            get {
                return this.m_CatalogId;
            }
            private set {
                if (value != null)
                {
                    base.AddStringPropertyDestroyer(new Action<EditableStringViewModel>(v => this.CatalogId = v));
                }
                EditableStringViewModel editableStringViewModel;
                EditableStringViewModel editableStringViewModel2 = this.m_CatalogId;
                if (editableStringViewModel2 != value)
                {
                    editableStringViewModel = editableStringViewModel2;
                    this.m_CatalogId = value;
                    base.RaisePropertyChanged("CatalogId");
                    if (editableStringViewModel != null)
                    {
                        editableStringViewModel.Dispose();
                    }
                }
                // Keeps this view model reachable until the setter ends, after the old value's
                // disposal.
                GC.KeepAlive(this);
            }
        }
        #endregion
        
        #region Dispose
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches only forward to the base class's Dispose with the same flag; the try
            // blocks are empty.
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            try
            {
            }
            finally
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}
