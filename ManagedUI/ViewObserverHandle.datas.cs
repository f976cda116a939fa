/*
 * Holds a NativeBlock16N42 that Module1.Block builds from a ViewObserverTarget pointer. Both
 * teardown paths pass the field by reference to Module1.Free.
 */
using System;
using Standard;
using System.Runtime.CompilerServices;
using ManagedUI.Interop;

public sealed partial class ViewObserverHandle : IDisposable
{
  private unsafe NativeBlock16N42* pPtr;
  public unsafe ViewObserverHandle(ViewObserverTarget* p) => pPtr = Module1.Block<NativeBlock16N42>(p);
  private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
