/*
 * Presents a geometry editor view model as the content of a modal dialog: the constructor stores
 * the editor, the overridden Content property returns it, and disposing the dialog disposes the
 * editor. On explicit disposal the editor is released first, and the base Dispose runs in a
 * finally block, so it still runs if the editor's Dispose throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;


///////////////////////////////////////////////////////////////////////////////
namespace PelroLin.Interop
{
///////////////////////////////////////////////////////////////////////////////
public class ScanToolGeometryModalContentViewModel : ManagedUI.Interop.StatefulViewModelModalContentViewModel
{
private ScanToolGeometryViewModel m_Content;

#region Construction and Destruction

/// <summary>
/// The dialog shows this geometry editor and owns it from here on.
/// </summary>
public ScanToolGeometryModalContentViewModel(ScanToolGeometryViewModel content)
{
    m_Content = content;
}

[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
protected override void Dispose(bool disposing)
{
    // The finalizer path (disposing false) leaves the editor alone, since other managed objects
    // may already have been finalized by then.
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
        base.Dispose (false);
    }
}
private void DisposeManaged()
{
    if (m_Content != null)
    {
        ((System.IDisposable)m_Content).Dispose();
    }
}

#endregion




#region Properties

public override ScanToolGeometryViewModel Content
{
    get { return m_Content; }
}

#endregion



}

}
