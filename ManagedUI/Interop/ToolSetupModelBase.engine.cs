/*
 * Disposal runs cleanup first: commands and property setters are cleared with null, and then the
 * native model is reset.
 */
namespace ManagedUI.Interop;

using System;
using System.ComponentModel;

public partial class ToolSetupModelBase: INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
{
  private unsafe void EngineCleanUp(){
    if(this.m_CommandDestroyer != null){
      this.m_CommandDestroyer(null);
      this.m_CommandDestroyer = null;
    }
    foreach(var destroyer in this.m_PropertyDestroyers){
      destroyer.DynamicInvoke(new object[] { null });
    }
    // This runs after every setter, so property teardown finishes before the native model is
    // reset.
    this.m_spNativeModel.reset();
    if (!m_IsDisposed){
      m_IsDisposed = true;
    }
  }
  private void EngineInitialize(){
  }
  protected virtual void Dispose(bool disposing){
    if(disposing){
      try{
        // The finally chain still disposes the observer and then the native handle if cleanup
        // throws.
        EngineCleanUp();
      }finally{
        try{
          m_spModelObserverImpl.Dispose();
        }finally{
          m_spNativeModel.Dispose();
        }
      }
    }
  }
  public void Dispose(){
    Dispose(true);
    GC.SuppressFinalize(this);
  }
}
