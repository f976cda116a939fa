/*
 * Tests the scan-tool geometry view model, which is not built from a wrapped host interface.
 * Instead, the Create helper fills in its editable values and focus commands: each value is bound
 * to a HostModel child, and each command invokes a named host call. The modal wrapper exposes that
 * object as Content, both through its own type and through ModalContentBaseViewModel. Disposing
 * the wrapper, or the geometry directly, detaches the values from the host. The caller's commands
 * keep working, and values that were never assigned are passed over without error.
 */
using System.Collections.Generic;
using ManagedUI.Controls.Commands;
using ManagedUI.Interop;
using NativeHost;
using PelroLin.Interop;
using Xunit;

public class ScanToolGeometryTests
{
    /// <summary>
    /// Shared host for one test; every value and command in Create is tied to it, so writes to
    /// m_Host.Child(name) are expected to reach the matching view model value.
    /// </summary>
    private readonly HostModel m_Host = new HostModel();

    // The caller's part, as example/Jobs.cs does it: values over its host object, focus commands to its host.
    private ScanToolGeometryViewModel Create() => new ScanToolGeometryViewModel
    {
        EnableSideClearanceAngle = new EditableBoolViewModel(m_Host.Child("EnableSideClearanceAngle")),
        SideClearanceAngle = new EditableDoubleViewModel(m_Host.Child("SideClearanceAngle")),
        EnableEndClearanceAngle = new EditableBoolViewModel(m_Host.Child("EnableEndClearanceAngle")),
        EndClearanceAngle = new EditableDoubleViewModel(m_Host.Child("EndClearanceAngle")),
        EnableWidth = new EditableBoolViewModel(m_Host.Child("EnableWidth")),
        Width = new EditableDoubleViewModel(m_Host.Child("Width")),
        EnableHeight = new EditableBoolViewModel(m_Host.Child("EnableHeight")),
        Height = new EditableDoubleViewModel(m_Host.Child("Height")),
        WidthGotFocusCommand = new DelegateCommand(() => m_Host.Invoke("WidthGotFocus")),
        WidthLostFocusCommand = new DelegateCommand(() => m_Host.Invoke("WidthLostFocus")),
        HeightGotFocusCommand = new DelegateCommand(() => m_Host.Invoke("HeightGotFocus")),
        HeightLostFocusCommand = new DelegateCommand(() => m_Host.Invoke("HeightLostFocus")),
        SideClearanceAngleGotFocusCommand = new DelegateCommand(() => m_Host.Invoke("SideClearanceAngleGotFocus")),
        SideClearanceAngleLostFocusCommand = new DelegateCommand(() => m_Host.Invoke("SideClearanceAngleLostFocus")),
        EndClearanceAngleGotFocusCommand = new DelegateCommand(() => m_Host.Invoke("EndClearanceAngleGotFocus")),
        EndClearanceAngleLostFocusCommand = new DelegateCommand(() => m_Host.Invoke("EndClearanceAngleLostFocus")),
    };

    [Fact]
    public void TheUserEditsTheClearanceAndTheHostHighlightsTheValueInFocus()
    {
        // The dialog wraps the geometry from Create, and its Content hands back that same object.
        var dialog = new ScanToolGeometryModalContentViewModel(Create());
        ScanToolGeometryViewModel geometry = dialog.Content;
        var widthChanges = new List<string>();
        geometry.Width.PropertyChanged += (sender, e) => widthChanges.Add(e.PropertyName);

        // Host-to-view direction: EnableWidth is set on the host and read back from the view
        // model.
        m_Host.Child("EnableWidth")["Value"] = true;
        geometry.WidthGotFocusCommand.Execute(null);
        // View-to-host direction: the edited width must land in the host child and raise Value on
        // the Width object.
        geometry.Width.Value = 12.5;
        geometry.WidthLostFocusCommand.Execute(null);
        geometry.EnableSideClearanceAngle.Value = true;
        // A host write of a double, read back through SideClearanceAngle.
        m_Host.Child("SideClearanceAngle")["Value"] = 3.0;

        // The cast reaches Content through the base modal type, which must yield the same object
        // as the derived property.
        Assert.Same(geometry, ((ManagedUI.Interop.ModalContentBaseViewModel)dialog).Content);
        Assert.True(geometry.EnableWidth.Value);
        Assert.Equal(12.5, m_Host.Child("Width")["Value"]);
        Assert.Equal(new[] { "WidthGotFocus", "WidthLostFocus" }, m_Host.Invoked.ConvertAll(call => call.Name));
        Assert.Equal(true, m_Host.Child("EnableSideClearanceAngle")["Value"]);
        Assert.Equal(3.0, geometry.SideClearanceAngle.Value);
        // Exactly one Value notification: the focus commands and the host calls they make do not
        // raise anything on Width itself.
        Assert.Equal(new[] { "Value" }, widthChanges);
    }

    [Fact]
    public void ClosingTheDialogReleasesTheValuesButNotTheCallersCommands()
    {
        ScanToolGeometryViewModel geometry = Create();
        var dialog = new ScanToolGeometryModalContentViewModel(geometry);
        var changes = new List<string>();
        geometry.Height.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);
        geometry.EnableHeight.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

        // Disposing the dialog is expected to dispose the geometry values it wraps.
        dialog.Dispose();
        m_Host.Child("Height")["Value"] = 1.0;
        m_Host.Child("EnableHeight")["Value"] = true;
        // The focus command belongs to the caller, so it survives the dialog's disposal and still
        // reaches the host.
        geometry.HeightGotFocusCommand.Execute(null);

        Assert.Empty(changes);
        // Exactly one host call: the two post-disposal value writes invoked nothing, only the
        // command did.
        Assert.Equal("HeightGotFocus", Assert.Single(m_Host.Invoked).Name);
    }

    [Fact]
    public void ValuesTheCallerNeverGaveAreSkippedOnDisposal()
    {
        // Only Width is set; every other value and command stays null, and Dispose must get
        // through without them.
        var geometry = new ScanToolGeometryViewModel { Width = new EditableDoubleViewModel(m_Host.Child("Width")) };
        var changes = new List<string>();
        geometry.Width.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

        geometry.Dispose();
        m_Host.Child("Width")["Value"] = 2.0;

        // Height was never given and is still null after Dispose, while the given Width has
        // stopped following its host child.
        Assert.Null(geometry.Height);
        Assert.Empty(changes);
    }
}
