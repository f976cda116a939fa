namespace ManagedUI.Interop
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    using PelroLin.ViewModels.LatheCenterDesigner;
    using System.Collections.ObjectModel;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class EditableUnitSystemViewModel2 : UnitSystemModel, IDisposable
    {
        private bool m_IsDisposed;
        private ICommand m_EnterKeyCommand;
        private ICommand m_DeleteCommand;
        private PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem m_Value;
        private ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem> m_StandardValues;
        private ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem> m_RecentValues;
        private readonly ValueSetNativeHolder m_spStandardValuesObserver;
        private readonly ValueSetNativeHolder m_spRecentValuesObserver;

        protected abstract unsafe void AddCollectionValue(ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem> collection, NativeLayouts.NativeValuePointer* spValue);
        protected abstract unsafe void RemoveCollectionValue(ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem> collection, NativeLayouts.NativeValuePointer* spValue);
        /// <summary>
        /// Creates the editor's commands and fills its standard and recent values from the host's
        /// lists of those names; the value observers keep them in step with the host.
        /// </summary>
        protected unsafe EditableUnitSystemViewModel2(Cnc.Tool.Applets.LatheCenterDesigner.Observable.IComponentTab.IEditableUnitSystem* model)
            : base(model)
        {
            NativeHost.HostModel host = NativeHost.Native.Of(model);
            this.m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
            this.RegisterPropertyDestroyer(this.DestroyEnterKeyCommandProperty);
            this.m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
            this.m_StandardValues = new ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem>();
            this.m_RecentValues = new ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem>();
            this.m_spStandardValuesObserver = new ValueSetNativeHolder(Module1.ObserveValues<NativeValueSetView, NativeLayouts.NativeValuePointer>(model, "StandardValues", spValue => this.AddCollectionValue(this.m_StandardValues, spValue), spValue => this.RemoveCollectionValue(this.m_StandardValues, spValue)));
            this.m_spRecentValuesObserver = new ValueSetNativeHolder(Module1.ObserveValues<NativeValueSetView, NativeLayouts.NativeValuePointer>(model, "RecentValues", spValue => this.AddCollectionValue(this.m_RecentValues, spValue), spValue => this.RemoveCollectionValue(this.m_RecentValues, spValue)));
        }

        private unsafe void ReleaseManagedResources()
        {
            if (this.m_IsDisposed)
            {
                return;
            }
            Module1.Release(this.m_spStandardValuesObserver.op_MemberSelection());
            this.m_spStandardValuesObserver.reset();
            Module1.Release(this.m_spRecentValuesObserver.op_MemberSelection());
            this.m_spRecentValuesObserver.reset();
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
            }
        }

        private void ReleaseNativeResources()
        {
        }

        [Category("EditableValue")]
        [DisplayName("EnterKeyCommand")]
        public ICommand EnterKeyCommand
        {
            get
            {
                return this.m_EnterKeyCommand;
            }
        }

        private void DestroyEnterKeyCommandProperty()
        {
            this.m_InPropertyDestroyer = true;
            ICommand property_0_6 = this.m_EnterKeyCommand;
            this.m_EnterKeyCommand = default(ICommand);
            this.RaisePropertyChanged("EnterKeyCommand");
            IDisposable dispProperty_0_6 = property_0_6 as IDisposable;
            if (dispProperty_0_6 != null)
            {
                dispProperty_0_6.Dispose();
            }
            GC.KeepAlive(this);
        }

        [Category("EditableValue")]
        [DisplayName("DeleteCommand")]
        public ICommand DeleteCommand
        {
            get
            {
                return this.m_DeleteCommand;
            }
        }

        [Category("EditableValue")]
        public virtual ComponentTabViewModel.UnitSystem Value
        {
            get
            {
                return this.m_Value;
            }
            set
            {
                this.m_Value = value;
            }
        }

        [Category("EditableValue")]
        public bool IsEnabled
        {
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public bool IsReadOnly
        {
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public bool IsHardLocked
        {
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public bool IsSoftLocked
        {
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public bool HasSyntaxError
        {
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public bool HasValue
        {
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem> StandardValues
        {
            get
            {
                return this.m_StandardValues;
            }
            set
            {
                this.m_StandardValues = value;
            }
        }

        [Category("EditableValue")]
        public bool UseRecentValues
        {
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public bool CanRemoveRecentValues
        {
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public ObservableCollection<PelroLin.ViewModels.LatheCenterDesigner.ComponentTabViewModel.UnitSystem> RecentValues
        {
            get
            {
                return this.m_RecentValues;
            }
            set
            {
                this.m_RecentValues = value;
            }
        }

        protected virtual string DebuggerDisplay
        {
            get
            {
                string closing = "}";
                string RetVal = this.Value.ToString();
                string RetVal_80 = ("{" + RetVal) + closing;
                GC.KeepAlive(this);
                return RetVal_80;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ReleaseManagedResources();
                    return;
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        try
                        {
                            this.m_spRecentValuesObserver.Dispose();
                        }
                        finally
                        {
                            this.m_spStandardValuesObserver.Dispose();
                        }
                    }
                }
            }
            try
            {
                this.ReleaseNativeResources();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
