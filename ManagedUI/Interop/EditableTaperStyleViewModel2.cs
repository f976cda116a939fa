/*
 * Base for an editable taper-style value that mirrors two host lists, StandardValues and
 * RecentValues, into observable collections. It offers enter and delete commands that call the
 * host by name. The constructor creates both collections first, then one collection observer per
 * list. The observers' add and remove callbacks call the abstract AddCollectionValue and
 * RemoveCollectionValue, so a subclass decides how a host element becomes a TaperStyle. Dispose
 * detaches both observers, lets the base release the model, and then frees both observer handles.
 */
#pragma warning disable 1591

#region Managed Types

namespace ManagedUI.Interop
{
    using System;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using NativeLayouts;

    /// <summary>
    /// The debugger shows Value in braces, using the DebuggerDisplay property below.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class EditableTaperStyleViewModel2 : NativeTaperStyleViewModelBase, IDisposable
    {
        /// <summary>
        /// Guards ReleaseValueObservers so the observers are detached once. It is separate from the
        /// private flag in the base.
        /// </summary>
        private bool m_IsDisposed;
        private global::System.Windows.Input.ICommand m_EnterKeyCommand;
        private global::System.Windows.Input.ICommand m_DeleteCommand;
        private global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle m_ValueField;
        private ObservableCollection<global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle> m_StandardValuesField;
        private ObservableCollection<global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle> m_RecentValuesField;
        private readonly CollectionObserverHandle2 m_spStandardValuesObserver;
        private readonly CollectionObserverHandle2 m_spRecentValuesObserver;

        /// <summary>
        /// Called for each element added to either host list. The first argument is the collection
        /// that list feeds.
        /// </summary>
        protected abstract unsafe void AddCollectionValue(ObservableCollection<global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle> collection, NativeCollectionValue* spValue);

        protected abstract unsafe void RemoveCollectionValue(ObservableCollection<global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle> collection, NativeCollectionValue* spValue);

        /// <summary>
        /// Creates the editor's commands and fills its standard and recent values from the host's
        /// lists of those names; the value observers keep them in step with the host.
        /// </summary>
        protected unsafe EditableTaperStyleViewModel2(global::Cnc.Tool.Applets.LatheCenterDesigner.Observable.IGeometryTab.IEditableTaperStyle* model)
            : base(model)
        {
            global::NativeHost.HostModel host = global::NativeHost.Native.Of(model);
            // Both lambdas capture host, so the commands call the same wrapper for as long as they
            // live.
            m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand(() => host.Invoke("EnterKey"));
            RegisterPropertyDestroyer(DestroyEnterKeyCommandProperty);
            // The command parameter is passed unchanged as the argument to the host's Delete.
            m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object>(value => host.Invoke("Delete", value));
            // Both collections must exist before the observers are created, because the observers'
            // callbacks add into them.
            m_StandardValuesField = new ObservableCollection<global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle>();
            m_RecentValuesField = new ObservableCollection<global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle>();
            // Each callback reads m_StandardValuesField when it runs, not when it was made.
            // Assigning StandardValues therefore sends later additions and removals to the new
            // collection. The recent-values observer works the same way.
            m_spStandardValuesObserver = new CollectionObserverHandle2(global::Module1.ObserveValues<NativeValueCollection, NativeCollectionValue>(model, "StandardValues", spValue => AddCollectionValue(m_StandardValuesField, spValue), spValue => RemoveCollectionValue(m_StandardValuesField, spValue)));
            m_spRecentValuesObserver = new CollectionObserverHandle2(global::Module1.ObserveValues<NativeValueCollection, NativeCollectionValue>(model, "RecentValues", spValue => AddCollectionValue(m_RecentValuesField, spValue), spValue => RemoveCollectionValue(m_RecentValuesField, spValue)));
        }

        /// <summary>
        /// For each list, the collection pointer is read through op_MemberSelection and the
        /// observer is detached from it before reset is called on that handle. A second call
        /// returns at once.
        /// </summary>
        private unsafe void ReleaseValueObservers()
        {
            if (m_IsDisposed)
            {
                return;
            }
            global::NativeMethods.DetachCollectionObserver(m_spStandardValuesObserver.op_MemberSelection());
            m_spStandardValuesObserver.reset();
            global::NativeMethods.DetachCollectionObserver(m_spRecentValuesObserver.op_MemberSelection());
            m_spRecentValuesObserver.reset();
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
            }
        }

        /// <summary>
        /// Gets the delegate to execute when the user is done editing a value in the view.
        /// </summary>
        [Category("EditableValue")]
        [DisplayName("EnterKeyCommand")]
        public global::System.Windows.Input.ICommand EnterKeyCommand
        {
              get { return m_EnterKeyCommand; }
       

        }
        /// <summary>
        /// Same steps as the other destroyers: clear the field, raise PropertyChanged, then dispose
        /// the command only if it is IDisposable.
        /// </summary>
        private void DestroyEnterKeyCommandProperty()
        {
            m_InPropertyDestroyer = true;
            global::System.Windows.Input.ICommand command = m_EnterKeyCommand;
            m_EnterKeyCommand = null;
            
            RaisePropertyChanged("EnterKeyCommand");
            
            IDisposable disposable = command as IDisposable;
            if (disposable != null)
                disposable.Dispose();
                GC.KeepAlive(this);
        }


        /// <summary>
        /// Gets the delegate to execute when the user is deleting a recent value.
        /// </summary>
        [Category("EditableValue")]
        [DisplayName("DeleteCommand")]
        public global::System.Windows.Input.ICommand DeleteCommand
        {
              get { return m_DeleteCommand; }
       

        }


        /// <summary>
        /// Backed by a plain field: setting Value here neither writes to the host nor raises
        /// PropertyChanged. Subclasses may override it.
        /// </summary>
        [Category("EditableValue")]
	    public virtual global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle Value
	    {
      	    get { return m_ValueField; }
            set { m_ValueField = value; }
       
        }

        /// <summary>
        /// This and the following flags are plain auto-properties. Nothing in this class sets them
        /// or raises change events for them.
        /// </summary>
        [Category("EditableValue")]
	    public bool IsEnabled
	    {
      	    get; set;
       
        }

        [Category("EditableValue")]
	    public bool IsReadOnly
	    {
      	    get; set;
       
        }

        [Category("EditableValue")]
	    public bool IsHardLocked
	    {
      	    get; set;
       
        }

        [Category("EditableValue")]
	    public bool IsSoftLocked
	    {
      	    get; set;
       
        }

        [Category("EditableValue")]
	    public bool HasSyntaxError
	    {
      	    get; set;
       
        }

        [Category("EditableValue")]
	    public bool HasValue
	    {
      	    get; set;
       
        }

       
        [Category("EditableValue")]
	    public ObservableCollection<global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle> StandardValues
	    {
      	    get { return m_StandardValuesField; }
            set { m_StandardValuesField = value; }
       
        }

        [Category("EditableValue")]
	    public bool UseRecentValues
	    {
      	    get; set;
       
        }

        [Category("EditableValue")]
	    public bool CanRemoveRecentValues
	    {
      	    get; set;
       
        }

        [Category("EditableValue")]
	    public ObservableCollection<global::PelroLin.ViewModels.LatheCenterDesigner.GeometryTabViewModel.TaperStyle> RecentValues
	    {
      	    get { return m_RecentValuesField; }
            set { m_RecentValuesField = value; }
       
        }

        protected virtual string DebuggerDisplay
        {
            get
            {
                // Puts Value's ToString between braces, so a member named X shows as {X}.
                string text = string.Concat(string.Concat("{", Value.ToString()), "}");
                GC.KeepAlive(this);
                return text;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            if (disposing)
            {
                try
                {
                    // The observers are detached first, so no add or remove callback reaches the
                    // collections while the base releases the model.
                    ReleaseValueObservers();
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
                            // Each observer handle is freed in its own finally, so a throw while
                            // freeing one still frees the other.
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
                // With disposing false, only the base is told. The observer handles free their
                // blocks through their own finalizers.
                base.Dispose(false);
            }
        }
    }
}

#pragma warning restore 1591

#endregion
