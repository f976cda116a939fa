/*
 * Base for an editor bound to a native editable geometry source. It exposes enter-key and delete
 * commands that invoke host actions of those names. It keeps two observable lists, standard and
 * recent values, in step with the host's lists through two collection observers. Subclasses decide
 * how a native list element becomes a GeometrySource. On disposal the observers are detached and
 * reset first, then the ObservableModel chain releases the model, and last the observer handles'
 * blocks are freed.
 */
using System;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using ManagedUI.Interop;
using static Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner;
using GeometrySource = PelroLin.ViewModels.MillHolderDesigner.DesignerViewModel.GeometrySource;

namespace ManagedUI.Interop
{
  /// <summary>
  /// nq drops the quotes around the string that DebuggerDisplay returns.
  /// </summary>
  [DebuggerDisplay ("{DebuggerDisplay,nq}")]
  public abstract class EditableValueBase : ObservableModel, IDisposable
  {
    /// <summary>
    /// Makes ReleaseObservers detach the observers at most once.
    /// </summary>
    bool m_IsDisposed;
    ICommand m_EnterKeyCommand;
    ICommand m_DeleteCommand;
    /// <summary>
    /// Backing store for the virtual Value; an override of Value can bypass it.
    /// </summary>
    GeometrySource m_Value;
    ObservableCollection<GeometrySource> m_StandardValues;
    ObservableCollection<GeometrySource> m_RecentValues;
    /// <summary>
    /// Readonly, so a reset detaches the observer but this handle object stays until Dispose frees
    /// its block.
    /// </summary>
    readonly global::NativeCollectionHandle m_spStandardValuesObserver;
    readonly global::NativeCollectionHandle m_spRecentValuesObserver;

    /// <summary>
    /// Creates the editor's commands and fills its standard and recent values from the host's lists
    /// of those names; the value observers keep them in step with the host.
    /// </summary>
    protected unsafe EditableValueBase (IEditableGeometrySource* model)
      : base (model)
      {
        // This HostModel is captured by both command lambdas below, so they do not go back through
        // RawNativeModel.
        NativeHost.HostModel host = NativeHost.Native.Of (model);
        m_EnterKeyCommand = new global::ManagedUI.Controls.Commands.DelegateCommand (() => host.Invoke ("EnterKey"));
        RegisterPropertyDestroyer (DestroyEnterKeyCommandProperty);
        // The command parameter, null included, is passed on unchanged as the argument of the
        // host's Delete.
        m_DeleteCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<object> (value => host.Invoke ("Delete", value));
        // The lists must exist before the observers below, since the callbacks read these fields
        // at call time.
        m_StandardValues = new ObservableCollection<GeometrySource> ();
        m_RecentValues = new ObservableCollection<GeometrySource> ();
        // A callback fired during this constructor reaches the subclass override before the
        // subclass constructor body has run.
        m_spStandardValuesObserver = new global::NativeCollectionHandle (Module1.ObserveValues<CollectionObserver, NativeLayouts.CollectionValueBlock> (model, "StandardValues", spValue => AddCollectionValue (m_StandardValues, spValue), spValue => RemoveCollectionValue (m_StandardValues, spValue)));
        m_spRecentValuesObserver = new global::NativeCollectionHandle (Module1.ObserveValues<CollectionObserver, NativeLayouts.CollectionValueBlock> (model, "RecentValues", spValue => AddCollectionValue (m_RecentValues, spValue), spValue => RemoveCollectionValue (m_RecentValues, spValue)));
      }

    protected abstract unsafe void AddCollectionValue (ObservableCollection<GeometrySource> collection, NativeLayouts.CollectionValueBlock* spValue);
    protected abstract unsafe void RemoveCollectionValue (ObservableCollection<GeometrySource> collection, NativeLayouts.CollectionValueBlock* spValue);

    /// <summary>
    /// Detaches each observer from the host before resetting its handle, standard first then
    /// recent; afterwards the lists stop changing but keep their contents.
    /// </summary>
    unsafe void ReleaseObservers ()
      {
        if (m_IsDisposed){
          return;
        }
        NativeModule.DetachObserver (m_spStandardValuesObserver.op_MemberSelection ());
        m_spStandardValuesObserver.reset ();
        NativeModule.DetachObserver (m_spRecentValuesObserver.op_MemberSelection ());
        m_spRecentValuesObserver.reset ();
        if (!m_IsDisposed){
          m_IsDisposed = true;
        }
      }

    #region IDisposable Members

    /// <summary>
    /// Observers are detached before base.Dispose resets the model in ReleaseModel; the handle
    /// blocks are freed last, recent then standard, each in its own finally so one failure does not
    /// skip the rest.
    /// </summary>
    override protected void Dispose (bool disposing)
      {
        if (disposing){
          try{
            ReleaseObservers ();
          }finally{
            try{
              base.Dispose (true);
            }finally{
              try{
                m_spRecentValuesObserver.Dispose ();
              }finally{
                try{
                  m_spStandardValuesObserver.Dispose ();
                }finally{
                }
              }
            }
          }
        }else{
          // On this path only base.Dispose(false) runs, and ObservableModel does nothing for it.
          try{
          }finally{
            base.Dispose (false);
          }
        }
      }
    #endregion
    #region Public Methods

    #region EnterKeyCommand

    [DisplayName ("EnterKeyCommand")]
    [Category ("EditableValue")]
    public ICommand EnterKeyCommand
      {
        get{
          return m_EnterKeyCommand;
        }
      }
    /// <summary>
    /// Runs from ObservableModel.ReleaseModel as the first registered destroyer, with the same
    /// order of null, notify, then dispose.
    /// </summary>
    void DestroyEnterKeyCommandProperty ()
      {
        m_InPropertyDestroyer = true;
        ICommand spEnterKeyCommand = EnterKeyCommand;
        m_EnterKeyCommand = null;
        RaisePropertyChanged ("EnterKeyCommand");
        (spEnterKeyCommand as IDisposable)?.Dispose ();
      }
    #endregion
    #region DeleteCommand

    /// <summary>
    /// No destroyer is registered for this command, so the field keeps its command after
    /// ReleaseModel.
    /// </summary>
    [DisplayName ("DeleteCommand")]
    [Category ("EditableValue")]
    public ICommand DeleteCommand
      {
        get{
          return m_DeleteCommand;
        }
      }
    #endregion
    /// <summary>
    /// Setting stores the field and raises no change.
    /// </summary>
    [Category ("EditableValue")]
    public virtual GeometrySource Value
      {
        get{
          return m_Value;
        }
        set{
          m_Value = value;
        }
      }
    /// <summary>
    /// These flags are plain auto-properties: setting one raises no change and sends nothing to the
    /// host.
    /// </summary>
    [Category ("EditableValue")]
    public bool IsEnabled { get; set; }
    [Category ("EditableValue")]
    public bool IsReadOnly { get; set; }
    [Category ("EditableValue")]
    public bool IsHardLocked { get; set; }
    [Category ("EditableValue")]
    public bool IsSoftLocked { get; set; }
    [Category ("EditableValue")]
    public bool HasSyntaxError { get; set; }
    [Category ("EditableValue")]
    public bool HasValue { get; set; }
    /// <summary>
    /// The observer callbacks read this field at call time, so after a set, later host additions
    /// and removals go to the new collection; no change is raised.
    /// </summary>
    [Category ("EditableValue")]
    public ObservableCollection<GeometrySource> StandardValues
      {
        get{
          return m_StandardValues;
        }
        set{
          m_StandardValues = value;
        }
      }
    [Category ("EditableValue")]
    public bool UseRecentValues { get; set; }
    [Category ("EditableValue")]
    public bool CanRemoveRecentValues { get; set; }
    [Category ("EditableValue")]
    public ObservableCollection<GeometrySource> RecentValues
      {
        get{
          return m_RecentValues;
        }
        set{
          m_RecentValues = value;
        }
      }
    #endregion
    #region Protected Methods

    /// <summary>
    /// Wraps the current Value in braces, so GeometrySource.Model shows as {Model}; in
    /// AssignValueEditor this reads the host through Value.
    /// </summary>
    protected virtual string DebuggerDisplay {
      get
        {
          return ("{" + Value.ToString () + "}");
        }
    }
    #endregion
  }
}
