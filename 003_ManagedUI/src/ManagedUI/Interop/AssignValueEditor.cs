using System;
using System.Windows.Input;
using System.ComponentModel;
using ManagedUI.Interop;
using GeometrySource = PelroLin.ViewModels.MillHolderDesigner.DesignerViewModel.GeometrySource;

namespace ManagedUI.Interop
{
  public partial class AssignValueEditor : EditableValueBase
  {
    /// <summary>
    /// Separate from the base flag; each level tracks its own disposal.
    /// </summary>
    bool m_IsDisposed;
    ICommand m_AssignValueCommand;
    #region Public Methods
    #region IDisposable Members

    /// <summary>
    /// The derived flag is set before the base dispose, which runs in a finally so base cleanup
    /// happens even if this step throws.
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
    /// Clears and announces the command before disposing it, like the other destroyers.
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
    /// Auto-property hides the base field, so the base Value storage is not used by this class.
    /// </summary>
    public override GeometrySource Value {
        get; 
        set; }
    #endregion
    #region Private Methods

    /// <summary>
    /// Parses the text by the enum type of GeometrySource; an unknown name makes Enum.Parse throw
    /// and Value stays unchanged.
    /// </summary>
    void OnAssignValueCommand (string value)
      {
        Value = (GeometrySource) Enum.Parse (GeometrySource.Model.GetType (), value);
      }
    #endregion
  }
}
