/*
 * Owns a native block that Module1.Block builds around a CollectionObserver pointer.
 * op_MemberSelection returns the pointer in the block's first field, and reset passes the block to
 * NativeModule.ResetCollectionHandle. Either Dispose path frees the block with Module1.Free,
 * passing pPtr by reference.
 */
using System;

public sealed partial class NativeCollectionHandle : IDisposable
{
  unsafe NativeLayouts.Block16Int022* pPtr;

  public unsafe ManagedUI.Interop.CollectionObserver* op_MemberSelection ()
    {
      // Reads the block's first field as the observer pointer; EditableValueBase passes it to
      // NativeModule.DetachObserver.
      return *(ManagedUI.Interop.CollectionObserver**) pPtr;
    }
  public unsafe void reset ()
    {
      NativeModule.ResetCollectionHandle (pPtr);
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
  public unsafe NativeCollectionHandle(ManagedUI.Interop.CollectionObserver* p) => pPtr = Module1.Block<NativeLayouts.Block16Int022>(p);
  private unsafe void ReleaseHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
