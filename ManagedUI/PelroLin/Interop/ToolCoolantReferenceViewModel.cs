/*
 * Exposes a native tool-coolant reference as a view model with a disposable collection of coolant
 * states and an enumerable of positions. The CoolantStates setter registers a destroyer with the
 * base class, so base disposal sets the collection to null and disposes it.
 */
using CNCSoftware.MVVM;
using ManagedUI.Interop;
using MCCoreBase.Interop.Toolpath;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace PelroLin.Interop
{
  public class ToolCoolantReferenceViewModel : ManagedUI.Interop.ViewModelBase2
	{
		private bool m_IsDisposed;
    private CoolantStateReferenceViewModelCollection m_CoolantStates;
    private IEnumerable<ToolCoolantReferenceViewModel.Position> m_Positions;

    public CoolantStateReferenceViewModelCollection CoolantStates
    {
      get
      {
        return this.m_CoolantStates;
      }
      // Example: setting collection A registers a destroyer, stores A, raises CoolantStates and
      // disposes nothing; setting B then registers a second destroyer, stores B and disposes A. On
      // release, the first destroyer sets null and disposes B, and the second finds the field
      // already null and does nothing. Null values register nothing, so the release loop doesn't
      // add to the list it is enumerating.
      private set
      {
        if ((object) value != null)
          this.RegisterPropertyDestroyer(new Action<CoolantStateReferenceViewModelCollection>(collection => this.CoolantStates = collection));
        CoolantStateReferenceViewModelCollection stateReferenceViewModelCollection = this.m_CoolantStates;
        if ((object) stateReferenceViewModelCollection != (object) value)
        {
          var referenceViewModelCollection = stateReferenceViewModelCollection;
          this.m_CoolantStates = value;
          // The change is raised before the old collection is disposed.
          this.RaisePropertyChanged("CoolantStates");
          if ((object) referenceViewModelCollection != null)
            ((System.IDisposable) referenceViewModelCollection).Dispose();
        }
        GC.KeepAlive(this);
      }
    }

    public IEnumerable<ToolCoolantReferenceViewModel.Position> Positions
    {
      get
      {
        return this.m_Positions;
      }
    }

    /// <summary>
    /// Sets this class's own disposed flag and then hands off to the base, even if setting the flag
    /// fails; with false, only the base runs.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
      if (A_0)
      {
        try
        {
          if (!this.m_IsDisposed)
            this.m_IsDisposed = true;
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }

		public enum Position
		{
			Before,
			With,
			After,
		}
	}
}
