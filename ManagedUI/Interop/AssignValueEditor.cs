/*
 * Adapts the editable value to a geometry source picked by name. Value reads and writes the host
 * model's property "Value" directly. Each native list element that the base class's observers
 * report becomes a GeometrySource by reading that element's own "Value". AssignValueCommand parses
 * a string into the enum and assigns it through Value. The command is registered as a property
 * destroyer, so the base model's release clears it before the native model is reset.
 */
using System;
using System.Windows.Input;
using System.ComponentModel;
using ManagedUI.Interop;
using GeometrySource = PelroLin.ViewModels.MillHolderDesigner.DesignerViewModel.GeometrySource;

namespace ManagedUI.Interop
{
  public partial class AssignValueEditor : EditableValueBase
  {
    bool m_IsDisposed;
    ICommand m_AssignValueCommand;

    /// <summary>
    /// Creates the assign-value command over the host's editable geometry source.
    /// </summary>
    public unsafe AssignValueEditor (Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner.IEditableGeometrySource* model)
      : base (model)
      {
        m_AssignValueCommand = new global::ManagedUI.Controls.Commands.DelegateCommand<string> (OnAssignValueCommand);
        // Registered after the base constructor registered DestroyEnterKeyCommandProperty, and
        // Delegate.Combine keeps that order, so at release the enter-key command is cleared first
        // and this one second.
        RegisterPropertyDestroyer (DestroyAssignValueCommandProperty);
      }
    #region Public Methods
    #region IDisposable Members

    /// <summary>
    /// The flag is only set here; the observers and the model are released by the base chain, which
    /// sits in finally so it runs even if the first step throws.
    /// </summary>
    protected override void Dispose (bool disposing)
      {
        if (disposing){
          try{
            if (!m_IsDisposed){
              m_IsDisposed = true;
            }
          }finally{
            base.Dispose (true);
          }
        }else{
          try{
          }finally{
            base.Dispose (false);
          }
        }
      }
    #endregion
    #region AssignValueCommand

    [Browsable (false)]
    [DisplayName ("AssignValueCommand")]
    public ICommand AssignValueCommand
      {
        get{
          return m_AssignValueCommand;
        }
      }
    /// <summary>
    /// Keeps the old command in a local, nulls the field and raises the change so bindings read
    /// null, then disposes the old command only if it implements IDisposable.
    /// </summary>
    void DestroyAssignValueCommandProperty ()
      {
        m_InPropertyDestroyer = true;
        ICommand spAssignValueCommand = AssignValueCommand;
        m_AssignValueCommand = null;
        RaisePropertyChanged ("AssignValueCommand");
        (spAssignValueCommand as IDisposable)?.Dispose ();
      }
    #endregion
    /// <summary>
    /// The host's value under the name Value; the model observer raises its changes. The base
    /// Value storage is not used by this class.
    /// </summary>
    public override unsafe GeometrySource Value {
        get{
          // Read from the host on every access, so nothing is cached in this object.
          return NativeHost.Native.Of (RawNativeModel).Get<GeometrySource> ("Value");
        }
        set{
          NativeHost.Native.Of (RawNativeModel)["Value"] = value;
        }
      }

    /// <summary>
    /// Called by the value observers with one element of the host's list, whose value is its Value.
    /// </summary>
    protected override unsafe void AddCollectionValue (System.Collections.ObjectModel.ObservableCollection<GeometrySource> collection, NativeLayouts.CollectionValueBlock* spValue)
      {
        // The cast reads the block's first pointer-sized field, which is the element's native
        // pointer; that element's own "Value" becomes the list entry.
        collection.Add (NativeHost.Native.Of (*(void**) spValue).Get<GeometrySource> ("Value"));
      }
    protected override unsafe void RemoveCollectionValue (System.Collections.ObjectModel.ObservableCollection<GeometrySource> collection, NativeLayouts.CollectionValueBlock* spValue)
      {
        // Removal matches by enum value, so if the list holds the same GeometrySource twice,
        // ObservableCollection.Remove drops only the first occurrence.
        collection.Remove (NativeHost.Native.Of (*(void**) spValue).Get<GeometrySource> ("Value"));
      }
    #endregion
    #region Private Methods

    void OnAssignValueCommand (string value)
      {
        // Enum.Parse takes the runtime type of GeometrySource.Model, which is the GeometrySource
        // enum itself. For example, "Model" yields GeometrySource.Model. An unknown name throws
        // ArgumentException and a null string throws ArgumentNullException, and in both cases
        // Value is left unchanged.
        Value = (GeometrySource) Enum.Parse (GeometrySource.Model.GetType (), value);
      }
    #endregion
  }
}
