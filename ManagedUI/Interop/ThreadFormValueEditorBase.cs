/*
 * Extends the thread-form view model with an editor surface: commands that forward to host
 * operations, a managed Value, flag properties and two observable collections mirrored from the
 * host lists StandardValues and RecentValues. The constructor registers one observer per list.
 * Each observer's add and remove callbacks go through the abstract AddCollectionValue and
 * RemoveCollectionValue, so a subclass decides how a native element becomes an enum value.
 * Disposal first releases each observer's native values and resets it. It then runs the base
 * teardown and finally disposes both observer handles.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using PelroLin.ViewModels.MillToolDesigner;
using NativeLayouts;

namespace ManagedUI.Interop
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class ThreadFormValueEditorBase:ThreadFormViewModelBase, IDisposable
    {
        private bool m_IsDisposed;

        private ICommand m_EnterKeyCommand;

        private ICommand m_DeleteCommand;

        private DesignerViewModel.ThreadForm m_Value;

        private ObservableCollection<DesignerViewModel.ThreadForm> m_StandardValues;

        private ObservableCollection<DesignerViewModel.ThreadForm> m_RecentValues;

        private readonly ValuesObserverHandle m_spStandardValuesObserver;
        private readonly ValuesObserverHandle m_spRecentValuesObserver;
        /// <summary>
        /// Implementations receive the native element the observer reports and must map it to a
        /// ThreadForm. They are called from callbacks that this constructor registers.
        /// </summary>
        protected abstract unsafe void  AddCollectionValue(ObservableCollection<DesignerViewModel.ThreadForm> collection, NativeThreadFormValue* spValue);

        protected abstract unsafe void RemoveCollectionValue(ObservableCollection<DesignerViewModel.ThreadForm> collection, NativeThreadFormValue* spValue);

        /// <summary>
        /// Creates the editor's commands and fills its standard and recent values from the host's
        /// lists of those names; the value observers keep them in step with the host.
        /// </summary>
        protected unsafe ThreadFormValueEditorBase(global::Cnc.Tool.Applets.MillToolDesigner.Observable.IDesigner.IEditableThreadForm* model)
            : base(model)
        {
            // Both command lambdas capture host, so the commands call the host operations through
            // this wrapper and not through RawNativeModel.
            global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
            m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
            RegisterPropertyDestroyer(DestroyEnterKeyCommandProperty);
            // The command parameter is passed to the host's Delete as given, including null.
            m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
            // The collections are created before the observers, so the fields already hold
            // collections when the observers are registered. The callbacks read the fields each
            // time they run, so a collection assigned later through a setter receives the later
            // changes.
            m_StandardValues = new ObservableCollection<DesignerViewModel.ThreadForm>();
            m_RecentValues = new ObservableCollection<DesignerViewModel.ThreadForm>();
            m_spStandardValuesObserver = new ValuesObserverHandle(global::Module1.ObserveValues<global::NativeValuesCollection, NativeThreadFormValue>(model, "StandardValues", spValue => AddCollectionValue(m_StandardValues, spValue), spValue => RemoveCollectionValue(m_StandardValues, spValue)));
            m_spRecentValuesObserver = new ValuesObserverHandle(global::Module1.ObserveValues<global::NativeValuesCollection, NativeThreadFormValue>(model, "RecentValues", spValue => AddCollectionValue(m_RecentValues, spValue), spValue => RemoveCollectionValue(m_RecentValues, spValue)));
        }

        private unsafe void  OnDispose()
        {
            // A second call returns at once, so each observer's values are released only once.
            if (m_IsDisposed)
            {
                return;
            }
            // Each observer's native values are released through its handle's pointer before that
            // handle is reset. The standard list is handled before the recent list.
            Module1.ReleaseStandardValues(m_spStandardValuesObserver.op_MemberSelection());
            m_spStandardValuesObserver.reset();
            Module1.ReleaseStandardValues(m_spRecentValuesObserver.op_MemberSelection());
            m_spRecentValuesObserver.reset();
            if (!m_IsDisposed)
            {
                m_IsDisposed=true;
            }
        }

        [DisplayName("EnterKeyCommand")]
        [Category("EditableValue")]
        public ICommand EnterKeyCommand
        {
            get
            {
                return m_EnterKeyCommand;
            }
        }
        
        private void DestroyEnterKeyCommandProperty()
        {
            m_InPropertyDestroyer=true;
            ICommand editableCommand=m_EnterKeyCommand;
            m_EnterKeyCommand=null;
            // The change is raised after the field is nulled, so a binding that re-reads
            // EnterKeyCommand gets null.
            RaisePropertyChanged("EnterKeyCommand");
            IDisposable asDisposable=editableCommand as IDisposable;
            if (asDisposable!=null)
            {
                asDisposable.Dispose();
            }
            GC.KeepAlive(this);
        }
        
        [Category("EditableValue")]
        [DisplayName("DeleteCommand")]
        public ICommand DeleteCommand
        {
            get
            {
                return m_DeleteCommand;
            }
        }

        
        [Category("EditableValue")]
        public virtual DesignerViewModel.ThreadForm Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value=value;
            }
        }
        
        /// <summary>
        /// These flag properties are managed storage only. They are not read from or written to the
        /// host, and setting them raises no PropertyChanged.
        /// </summary>
        [Category("EditableValue")]
        public bool IsEnabled
        {
            get;
            set;
        }
        
        [Category("EditableValue")]
        public bool IsReadOnly
        {
            get;
            set;
        }
        
        [Category("EditableValue")]
        public bool IsHardLocked
        {
            get;
            set;
        }
        
        [Category("EditableValue")]
        public bool IsSoftLocked
        {
            get;
            set;
        }
        
        [Category("EditableValue")]
        public bool HasSyntaxError
        {
            get;
            set;
        }
        
        [Category("EditableValue")]
        public bool HasValue
        {
            get;
            set;
        }
        
        [Category("EditableValue")]
        public ObservableCollection<DesignerViewModel.ThreadForm> StandardValues
        {
            get
            {
                return m_StandardValues;
            }
            // Replacing the collection raises no change. Later observer callbacks still go to the
            // new collection, because the lambdas read the field when they run.
            set
            {
                m_StandardValues=value;
            }
        }
        
        [Category("EditableValue")]
        public bool UseRecentValues
        {
            get;
            set;
        }
        
        [Category("EditableValue")]
        public bool CanRemoveRecentValues
        {
            get;
            set;
        }
        
        [Category("EditableValue")]
        public ObservableCollection<DesignerViewModel.ThreadForm> RecentValues
        {
            get
            {
                return m_RecentValues;
            }
            set
            {
                m_RecentValues=value;
            }
        }

        protected virtual string DebuggerDisplay
        {
            get
            {
                string strA;
                string text="}";
                // Value is virtual, so in ThreadFormValueEditor this reads the host. A value of
                // UnifiedNational shows as {UnifiedNational}.
                strA=Value.ToString();
                string result=string.Concat(string.Concat("{", strA), text);
                GC.KeepAlive(this);
                return result;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The order is: release the observer values, run the base teardown (destroyers,
                // model reset, model observer and native handle), then dispose the recent and then
                // the standard observer handle. Each later step is in a finally, so it runs even
                // if an earlier one throws.
                try
                {
                    OnDispose();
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
                            m_spRecentValuesObserver.Dispose();
                        }
                        finally
                        {
                            m_spStandardValuesObserver.Dispose();
                        }
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
