/*
 * Owns a native block that Module1.Block builds around an untyped observer pointer. It offers no
 * pointer read, only reset through NativeModule.ResetObserverHandle and Dispose, which frees the
 * block with Module1.Free on either path.
 */
using System;

public sealed partial class NativeObserverHandle : IDisposable
{
  unsafe NativeLayouts.Block16Int039* pPtr;

  public unsafe void reset ()
    {
      NativeModule.ResetObserverHandle (pPtr);
    }

  #region IDisposable Members

  protected void Dispose (bool disposing)
    {
      if (disposing){
        ReleaseHandle ();
      }else{
        FinalizeHandle ();
      }
    }
  public void Dispose ()
    {
      Dispose (true);
      GC.SuppressFinalize (this);
    }
  #endregion
  public unsafe NativeObserverHandle(void* p) => pPtr = Module1.Block<NativeLayouts.Block16Int039>(p);
  private unsafe void ReleaseHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
