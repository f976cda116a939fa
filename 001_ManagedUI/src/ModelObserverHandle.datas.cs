using System;
using Standard;
using System.Runtime.CompilerServices;
using ManagedUI.Interop;

public sealed partial class ModelObserverHandle : IDisposable
{
  /// <summary>
  /// Pointer to native storage owned by this handle.
  /// </summary>
  private unsafe NativeBlock16N39* pPtr;
}
