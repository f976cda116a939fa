namespace ManagedUI.Interop
{
    using ManagedUI.Interop;
    using PelroLin.ViewModels.MillToolDesigner;

    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Input;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class MeasurementFilterViewModelBase : MeasurementFilterModelBase, IDisposable
    {
        private bool m_IsDisposed = false;

        /// <summary>
        /// Creates the commands, which ask the host, and the standard and recent value lists, which
        /// follow the host's.
        /// </summary>
        protected unsafe MeasurementFilterViewModelBase(Cnc.Tool.Applets.MillToolDesigner.Observable.IStandardSizeToolList.IEditableMeasurementSystemFilter* model)
            : base(model)
        {
            NativeHost.HostModel host = NativeHost.Native.Of(model);
            m_EnterKeyCommand = new ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
            RegisterPropertyDestroyer(DestroyEnterKeyCommandProperty);
            m_DeleteCommand = new ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
            StandardValues = new ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter>();
            m_spStandardValuesObserver = new global::ValueListHandle(global::Module1.ObserveValues<ValueListNative, NativeLayouts.ValueNative>(model, "StandardValues", value => AddCollectionValue(StandardValues, value), value => RemoveCollectionValue(StandardValues, value)));
            RecentValues = new ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter>();
            m_spRecentValuesObserver = new global::ValueListHandle(global::Module1.ObserveValues<ValueListNative, NativeLayouts.ValueNative>(model, "RecentValues", value => AddCollectionValue(RecentValues, value), value => RemoveCollectionValue(RecentValues, value)));
        }

        /// <summary>
        /// Adds a value to the specified collection.
        /// </summary>
        protected abstract unsafe void AddCollectionValue(ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter> collection, NativeLayouts.ValueNative* spValue);

        /// <summary>
        /// Removes a value from the specified collection.
        /// </summary>
        protected abstract unsafe void RemoveCollectionValue(ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter> collection, NativeLayouts.ValueNative* spValue);

        [HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (m_IsDisposed)
                        return;
                    global::Module1.Release(m_spStandardValuesObserver.op_MemberSelection());
                    m_spStandardValuesObserver.reset();
                    global::Module1.Release(m_spRecentValuesObserver.op_MemberSelection());
                    m_spRecentValuesObserver.reset();
                    if (!m_IsDisposed)
                    {
                        m_IsDisposed = true;
                    }
                }
                finally
                {
                    try { base.Dispose(true); } finally { try { m_spRecentValuesObserver.Dispose(); } finally { m_spStandardValuesObserver.Dispose(); } }
                }
            }
            else { try { } finally { base.Dispose(false); } }
        }

        private System.Windows.Input.ICommand m_EnterKeyCommand;

        [DisplayName("EnterKeyCommand")]
        [Category("EditableValue")]
        public System.Windows.Input.ICommand EnterKeyCommand {
            get {
                return m_EnterKeyCommand;
            }
        }
        private void DestroyEnterKeyCommandProperty()
        {
            m_InPropertyDestroyer = true;
            ICommand x = m_EnterKeyCommand;
            m_EnterKeyCommand = null;
            RaisePropertyChanged("EnterKeyCommand");
            IDisposable tmp = x as IDisposable;
            if ((object)tmp != null) tmp.Dispose();
            System.GC.KeepAlive(this);
        }
        private System.Windows.Input.ICommand m_DeleteCommand;

        [Category("EditableValue")]
        [DisplayName("DeleteCommand")]
        public System.Windows.Input.ICommand DeleteCommand {
            get {
                return m_DeleteCommand;
            }
        }
        private PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter _Value;

        /// <summary>The host's value; the model observer raises its change.</summary>
        [Category("EditableValue")]
        public virtual unsafe PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter Value {
            get {
                return NativeHost.Native.Of(RawNativeModel).Get<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter>("Value");
            }
            set {
                NativeHost.Native.Of(RawNativeModel)["Value"] = value;
            }
        }
        [Category("EditableValue")]
        public Boolean IsEnabled {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public Boolean IsReadOnly {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public Boolean IsHardLocked {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public Boolean IsSoftLocked {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public Boolean HasSyntaxError {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public Boolean HasValue {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }
        private ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter> _StandardValues;

        [Category("EditableValue")]
        public ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter> StandardValues {
            get {
                return _StandardValues;
            }
            set {
                _StandardValues = value;
            }
        }
        [Category("EditableValue")]
        public Boolean UseRecentValues {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }

        [Category("EditableValue")]
        public Boolean CanRemoveRecentValues {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
            [param: MarshalAs(UnmanagedType.U1)]
            set;
        }
        private ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter> _RecentValues;

        [Category("EditableValue")]
        public ObservableCollection<PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter> RecentValues {
            get {
                return _RecentValues;
            }
            set {
                _RecentValues = value;
            }
        }

        private readonly global::ValueListHandle m_spStandardValuesObserver;
        private readonly global::ValueListHandle m_spRecentValuesObserver;

        protected virtual string DebuggerDisplay {
            get {
                String tmp = ((PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel.MeasurementSystemFilter)Value).ToString();
                String tmp1 = String.Concat(@tmp, "}");
                String tmp2 = String.Concat("{", @tmp1);
                System.GC.KeepAlive(this);
                return @tmp2;
            }
        }
    }
}
