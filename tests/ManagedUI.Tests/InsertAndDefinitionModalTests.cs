/*
 * Drives the insert-and-definition modal over a wrapped host. Values and enum options write
 * through to host children, and the grade and manufacturer popups become named host calls. A
 * change inside a child view model is raised again on the modal under that child's name. The
 * wizard's tabs run from 0 to 7, with Next and Back moving between them. MaxWizardTabIndex is the
 * first tab holding an invalid value, or null when there is none, and Next stops there. Threading
 * parameters count only while the insert is defined as Threading, and disposal, direct or through
 * the content wrapper, nulls the modal's members.
 */
using System.Collections.Generic;
using NativeHost;
using PelroLin.Interop;
using PelroLin.ViewModels;
using Xunit;
using static PelroLin.ViewModels.InsertAndDefinitionModalViewModel;

public unsafe class InsertAndDefinitionModalTests
{
    private readonly HostModel m_Host = new HostModel();
    private readonly List<string> m_Changed = new List<string>();

    private InsertAndDefinitionModalViewModel Open()
    {
        var modal = new InsertAndDefinitionModalViewModel(Native.Wrap<IInsertAndDefinitionModal>(m_Host));
        modal.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        return modal;
    }

    [Fact]
    public void TheUserDefinesAThreadingInsertAndWalksTheWizardToTheEnd()
    {
        var modal = Open();

        modal.InsertName.Value = "TNMG";
        // Choosing Threading makes the threading standard view visible and raises that flag.
        modal.EnumDefineInsertAsCommand.Execute("Threading");
        // DefineUpAs has its own command, which parses the name into the UpDirection value stored
        // on the host child.
        modal.DefineUpAs.AssignValueCommand.Execute("Opposite");
        modal.AddGradeName = "K10";
        modal.AddGradeCommand.Execute(null);
        // The host, not the add command, grows the grade list, and the modal mirrors it.
        m_Host.Child("GradeReferences").Items.Add(new HostModel());
        modal.SelectWidthTwoArcsCommand.Execute(null);
        modal.WidthGotFocusCommand.Execute(null);
        modal.ToolSetup.EnumMountingPositionOrientationOptionCommand.Execute("Horizontal");
        // With no invalid value anywhere, Next runs until it is disabled at the last tab, 7, and
        // MaxWizardTabIndex stays null.
        while (modal.WizardNextCommand.CanExecute(null))
            modal.WizardNextCommand.Execute(null);

        Assert.Equal("TNMG", m_Host.Child("InsertName")["Value"]);
        Assert.True(modal.IsThreadingStandardViewVisible);
        Assert.Contains("IsThreadingStandardViewVisible", m_Changed);
        Assert.Equal(UpDirection.Opposite, m_Host.Child("DefineUpAs")["Value"]);
        Assert.Equal(new[] { ("AddGrade", (object)"K10"), ("SelectWidthTwoArcs", null), ("WidthGotFocus", null) }, m_Host.Invoked);
        Assert.Single(modal.GradeReferences);
        Assert.Contains("ToolClearanceToolTipKey", m_Changed);
        // The quadrant collection holds four entries.
        Assert.Equal(4, ((ICollection<CompensationQuadrant>)modal.CompensationQuadrants).Count);
        Assert.Null(modal.MaxWizardTabIndex);
        Assert.Equal(7, modal.SelectedWizardTabIndex);
    }

    [Fact]
    public void BackStopsAtTheFirstTabAndNextAtTheLast()
    {
        var modal = Open();
        Assert.False(modal.WizardBackCommand.CanExecute(null));
        // At tab 0, Back reports that it cannot run, and executing it anyway leaves the index at
        // 0.
        modal.WizardBackCommand.Execute(null);
        Assert.Equal(0, modal.SelectedWizardTabIndex);

        modal.SelectedWizardTabIndex = 7;
        // Next at tab 7 leaves the index there, and Back steps down to 6.
        modal.WizardNextCommand.Execute(null);
        Assert.Equal(7, modal.SelectedWizardTabIndex);
        modal.WizardBackCommand.Execute(null);
        Assert.Equal(6, modal.SelectedWizardTabIndex);
    }

    [Theory]
    [InlineData("InsertModelName", 0)]
    [InlineData("ToolBackOffset", 1)]
    [InlineData("RotationAngle", 3)]
    [InlineData("BoundaryHolderTolerance", 4)]
    [InlineData("ToolClearanceWidth", 5)]
    [InlineData("ToolSetup/AxialRotationAngle", 6)]
    [InlineData("DesignerParameters/BackoffPercent", 7)]
    public void NextStopsAtTheFirstTabWithAnInvalidValue(string value, int tab)
    {
        var modal = Open();
        HostModel host = m_Host;
        // A slash-separated path walks down nested host children, so ToolSetup/AxialRotationAngle
        // flags a value inside the ToolSetup child.
        foreach (string name in value.Split('/'))
            host = host.Child(name);

        host["IsInvalid"] = true;
        // Eight presses would pass every tab, so ending on the expected tab shows that Next halts
        // at the first invalid one: for RotationAngle it goes 0, 1, 2, 3 and then stays at 3.
        for (int step = 0; step < 8; step++)
            modal.WizardNextCommand.Execute(null);

        Assert.Equal(tab, modal.MaxWizardTabIndex);
        Assert.Equal(tab, modal.SelectedWizardTabIndex);
        Assert.False(modal.WizardNextCommand.CanExecute(null));
    }

    [Fact]
    public void AChildsValueGoingInvalidOnItsOwnTabStopsNext()
    {
        var modal = Open();
        modal.SelectedWizardTabIndex = 6;

        // Flagging a tool-setup value while already on its tab, 6, updates MaxWizardTabIndex at
        // once and disables Next without any press.
        m_Host.Child("ToolSetup").Child("MountingAngle")["IsInvalid"] = true;

        Assert.False(modal.WizardNextCommand.CanExecute(null));
        Assert.Equal(6, modal.MaxWizardTabIndex);
    }

    [Fact]
    public void TheThreadingParametersCountOnlyForAThreadingInsert()
    {
        // The MaxPitch flag is set before construction and ignored while the insert is not
        // Threading; switching DefineInsertAs to Threading on the host makes it count, on tab 0.
        m_Host.Child("CommonThreadingParameters").Child("MaxPitch")["IsInvalid"] = true;
        var modal = Open();
        Assert.Null(modal.MaxWizardTabIndex);

        m_Host["DefineInsertAs"] = InsertType.Threading;

        Assert.Equal(0, modal.MaxWizardTabIndex);
        Assert.False(modal.WizardNextCommand.CanExecute(null));
    }

    [Fact]
    public void AChildsChangeIsRaisedAgainUntilTheModalIsClosed()
    {
        var modal = Open();
        m_Host.Child("DesignerParameters")["InsertMaterial"] = "Carbide";
        m_Host.Child("CommonThreadingParameters")["ThreadHeight"] = 0.8;
        m_Host.Child("ToolSetup")["TurretPositionOption"] = "Bottom";
        // Each child change is raised on the modal under the child's property name, except that
        // the tool setup's TurretPositionOption raises only ToolClearanceToolTipKey.
        Assert.Equal(new[] { "DesignerParameters", "CommonThreadingParameters", "ToolClearanceToolTipKey" }, m_Changed);
        var toolSetup = modal.ToolSetup;

        // Disposing the modal also disposes the tool setup taken earlier, so its MountingAngle is
        // null, and later host changes raise nothing.
        modal.Dispose();
        m_Changed.Clear();
        m_Host.Child("ToolSetup")["TurretPositionOption"] = "Top";

        Assert.Empty(m_Changed);
        Assert.Null(modal.ToolSetup);
        Assert.Null(toolSetup.MountingAngle);
    }

    [Fact]
    public void AGradeIsAddedOnlyByNameAndCancellingForgetsIt()
    {
        var modal = Open();
        // Both add commands stay disabled until a name is typed.
        Assert.False(modal.AddGradeCommand.CanExecute(null));
        Assert.False(modal.AddManufacturerCommand.CanExecute(null));

        modal.AddGradeName = "P25";
        Assert.True(modal.AddGradeCommand.CanExecute(null));
        // Cancelling clears the name, which disables the command again.
        modal.CancelAddGradeCommand.Execute(null);

        Assert.Equal(string.Empty, modal.AddGradeName);
        Assert.False(modal.AddGradeCommand.CanExecute(null));
    }

    [Fact]
    public void TheManufacturerPopupRenamesTheEditedRowThenClosesAndForgetsIt()
    {
        var modal = Open();
        m_Host.Child("ManufacturerReferences").Items.Add(new HostModel());
        m_Host.Child("ManufacturerReferences").Items.Add(new HostModel());

        // Editing remembers row 1, so the first add is sent as EditManufacturer with (1, "Iscar");
        // the second is a plain add, and each add closes the popup and clears the name.
        modal.EditManufacturerCommand.Execute(modal.ManufacturerReferences[1]);
        Assert.True(modal.IsAddManufacturerPopupOpen);
        modal.AddManufacturerName = "Iscar";
        modal.AddManufacturerCommand.Execute(null);
        modal.AddManufacturerName = "Sandvik";
        modal.AddManufacturerCommand.Execute(null);

        Assert.Equal(new (string, object)[] { ("EditManufacturer", (1, "Iscar")), ("AddManufacturer", "Sandvik") }, m_Host.Invoked);
        Assert.False(modal.IsAddManufacturerPopupOpen);
        Assert.Equal(string.Empty, modal.AddManufacturerName);
    }

    [Fact]
    public void TheModalContentShowsTheModalAndClosesIt()
    {
        var modal = Open();
        // Setting TypedContent exposes the modal as Content, and disposing the wrapper disposes
        // the modal, nulling its values and commands.
        var content = new InsertAndDefinitionModalContentViewModel { TypedContent = modal };
        Assert.Same(modal, content.Content);

        content.Dispose();

        Assert.Null(modal.InsertName);
        Assert.Null(modal.WizardNextCommand);
    }
}
