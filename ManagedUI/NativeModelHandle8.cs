/*
 * Owns a native block that Module1.Block builds around the model pointer. GetModelPointer and
 * op_MemberSelection both return the pointer stored in the block's first field. reset passes the
 * block to NativeModule.ResetModelHandle. Both Dispose paths free the block with Module1.Free,
 * passing pPtr by reference.
 */
using System;
using static Cnc.Tool.Applets.MillHolderDesigner.Observable.IDesigner;

public sealed partial class NativeModelHandle8 : IDisposable
{
  unsafe NativeLayouts.ModelHandleBlock* pPtr;

  public unsafe IEditableGeometrySource* GetModelPointer ()
    {
      // ObservableModel.RawNativeModel reads the model through this method.
      return *(IEditableGeometrySource**) pPtr;
    }
  public unsafe IEditableGeometrySource* op_MemberSelection ()
    {
      return *(IEditableGeometrySource**) pPtr;
    }
  public unsafe void reset ()
    {
      NativeModule.ResetModelHandle (pPtr);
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
  public unsafe NativeModelHandle8(IEditableGeometrySource* p) => pPtr = Module1.Block<NativeLayouts.ModelHandleBlock>(p);
  private unsafe void ReleaseHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
