/*
 * Tears the model down in a fixed order: command setters, then property setters, both called with
 * null, then the native model reset.
 */
namespace ManagedUI.Interop;

using System;
using System.ComponentModel;

public partial class ToolAssemblyMatingModelBase: INotifyPropertyChanged, INotifyDataErrorInfo, IDisposable
{
  private unsafe void EngineCleanUp(){
    if(this.m_CommandDestroyer != null){
      this.m_CommandDestroyer(null);
      this.m_CommandDestroyer = null;
    }
    foreach(var destroyer in this.m_PropertyDestroyers){
      // DynamicInvoke handles the mixed Action types. The setters do not re-register when given
      // null, so the list is not modified during this loop.
      destroyer.DynamicInvoke(new object[] { null });
    }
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
        // Nested finally blocks dispose the observer and the native handle even if cleanup throws.
        // With disposing false, nothing is released here.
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
