/*
 * Holds the editable settings of a scan tool's geometry: width, height, and the side and end
 * clearance angles. Each of these is a double value paired with a bool that enables it, and each
 * has a got-focus and a lost-focus command. All of them are public settable properties that are
 * assigned from outside. Explicit disposal releases every assigned value and flag, then calls the
 * base Dispose in a finally block. The finalizer path runs the empty unmanaged cleanup before
 * calling the base Dispose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using ManagedUI.Interop;


///////////////////////////////////////////////////////////////////////////////
namespace PelroLin.Interop
{
///////////////////////////////////////////////////////////////////////////////
public class ScanToolGeometryViewModel : ManagedUI.Interop.StatefulViewModel, System.IDisposable
{
private bool m_IsDisposed;

#region Construction and Destruction

/// <summary>
/// Object destructor responsible for cleaning up after managed code.
/// </summary>
[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
protected override void Dispose(bool disposing)
{
    if (disposing)
    {
        try
        {
            DisposeManaged();
        }
        finally { base.Dispose (true); }
    }
    else
    {
        // This branch is reached from a finalizer, so only unmanaged cleanup runs here, and base
        // Dispose(false) still runs if that cleanup throws.
        try
        {
            DisposeUnmanaged();
        }
        finally { base.Dispose (false); }
    }

}
/// <summary>
/// Clean up any managed resources.
/// </summary>
private void DisposeManaged()
{

    
    // Each property is settable and may never have been assigned, so each one is null-checked
    // before it is disposed. The focus commands are not disposed here.
    if (EnableSideClearanceAngle != null)
    {
        ((System.IDisposable)EnableSideClearanceAngle).Dispose();
    }
    if (SideClearanceAngle != null)
    {
        ((System.IDisposable)SideClearanceAngle).Dispose();
    }
    if (EnableEndClearanceAngle != null)
    {
        ((System.IDisposable)EnableEndClearanceAngle).Dispose();
    }
    if (EndClearanceAngle != null)
    {
        ((System.IDisposable)EndClearanceAngle).Dispose();
    }
    
    if (EnableWidth != null)
    {
        ((System.IDisposable)EnableWidth).Dispose();
    }
    if (Width != null)
    {
        ((System.IDisposable)Width).Dispose();
    }
    if (EnableHeight != null)
    {
        ((System.IDisposable)EnableHeight).Dispose();
    }
    if (Height != null)
    {
        ((System.IDisposable)Height).Dispose();
    }

    // Records that managed cleanup has run.
    if (!m_IsDisposed)
    {
        m_IsDisposed = true;
    }
}

/// <summary>
/// Clean up any unmanaged resources.  Never reference any managed objects.
/// </summary>
private void DisposeUnmanaged()
{
}

#endregion


#region Properties

public ICommand WidthGotFocusCommand { get; set; }
public ICommand WidthLostFocusCommand { get; set; }
public ICommand HeightGotFocusCommand { get; set; }
public ICommand HeightLostFocusCommand { get; set; }
public ICommand SideClearanceAngleGotFocusCommand { get; set; }
public ICommand SideClearanceAngleLostFocusCommand { get; set; }
public ICommand EndClearanceAngleGotFocusCommand { get; set; }
public ICommand EndClearanceAngleLostFocusCommand { get; set; }

/// <summary>
/// Each enable flag sits just before the value it controls, for example EnableWidth with Width.
/// </summary>
public ManagedUI.Interop.EditableBoolViewModel EnableSideClearanceAngle { get; set; }
public ManagedUI.Interop.EditableDoubleViewModel SideClearanceAngle { get; set; }
public ManagedUI.Interop.EditableBoolViewModel EnableEndClearanceAngle { get; set; }
public ManagedUI.Interop.EditableDoubleViewModel EndClearanceAngle { get; set; }

public ManagedUI.Interop.EditableBoolViewModel EnableWidth { get; set; }
public ManagedUI.Interop.EditableDoubleViewModel Width { get; set; }
public ManagedUI.Interop.EditableBoolViewModel EnableHeight { get; set; }
public ManagedUI.Interop.EditableDoubleViewModel Height { get; set; }

#endregion

}

}
