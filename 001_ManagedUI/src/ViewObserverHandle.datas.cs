using System;
using Standard;
using System.Runtime.CompilerServices;
using ManagedUI.Interop;

public sealed partial class ViewObserverHandle : IDisposable
{
  /// <summary>
  /// Native storage for the view observer, owned by this handle.
  /// </summary>
  private unsafe NativeBlock16N42* pPtr;
}
