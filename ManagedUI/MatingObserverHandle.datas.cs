/*
 * Holds a NativeBlock16N39 that Module1.Block builds from a MatingObserverTarget pointer. Both
 * teardown paths hand the field by reference to Module1.Free.
 */
using System;
using Standard;
using System.Runtime.CompilerServices;
using ManagedUI.Interop;

public sealed partial class MatingObserverHandle : IDisposable
{
  private unsafe NativeBlock16N39* pPtr;
  public unsafe MatingObserverHandle(MatingObserverTarget* p) => pPtr = Module1.Block<NativeBlock16N39>(p);
  private unsafe void DestroyHandle() => Module1.Free(ref pPtr);
  private unsafe void FinalizeHandle() => Module1.Free(ref pPtr);
}
