/*
 * Tests the two-tab lathe center designer view model against a fake host. Values and choice
 * commands write through to host children named after the properties, and the wizard moves between
 * the Component and Geometry tabs. MaxWizardTabIndex follows the host's IsInvalid flags on each
 * tab node. Open wraps the shared HostModel as an IDesigner and records every PropertyChanged name
 * in m_Changed, so tests can check which notifications fired. Host state set before Open is read
 * at construction; state changed afterwards must arrive through notifications.
 */
using System;
using System.Collections.Generic;
using Cnc.Tool.Applets.LatheCenterDesigner.Observable;
using NativeHost;
using PelroLin.ViewModels.LatheCenterDesigner;
using Xunit;

public unsafe class LatheCenterDesignerTests
{
    private readonly HostModel m_Host = new HostModel();
    private readonly List<string> m_Changed = new List<string>();

    private DesignerViewModel Open()
    {
        var designer = new DesignerViewModel(Native.Wrap<IDesigner>(m_Host));
        designer.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        return designer;
    }

    /// <summary>
    /// Wraps a value in a host node under Value, the form each entry of a StandardValues or
    /// RecentValues list takes.
    /// </summary>
    private static HostModel Element(object value)
    {
        var element = new HostModel();
        element["Value"] = value;
        return element;
    }

    [Fact]
    public void TheUserFillsTheComponentTabMovesOnAndShapesTheGeometry()
    {
        var designer = Open();

        designer.ComponentTab.ToolNumber.Value = 7;
        // The choice editor takes the enum member name as a string, but the host ends up holding
        // the enum value itself.
        designer.ComponentTab.DefineUnitsAs.AssignValueCommand.Execute("Metric");
        designer.WizardNextCommand.Execute(null);
        designer.GeometryTab.DefineTaperStyleAs.AssignValueCommand.Execute("Morse");
        designer.GeometryTab.GaugeLength.Value = 3.5;
        // Tab commands go to the matching tab's host node and are recorded in its Invoked list by
        // name.
        designer.GeometryTab.AddSegmentCommand.Execute(null);

        Assert.Equal(7, m_Host.Child("ComponentTab").Child("ToolNumber")["Value"]);
        Assert.Equal(ComponentTabViewModel.UnitSystem.Metric, m_Host.Child("ComponentTab").Child("DefineUnitsAs")["Value"]);
        Assert.Equal(DesignerViewModel.Tab.Geometry, designer.SelectedTab);
        Assert.Contains("SelectedTab", m_Changed);
        Assert.Equal(GeometryTabViewModel.TaperStyle.Morse, designer.GeometryTab.DefineTaperStyleAs.Value);
        Assert.Equal(3.5, m_Host.Child("GeometryTab").Child("GaugeLength")["Value"]);
        Assert.Equal("AddSegment", Assert.Single(m_Host.Child("GeometryTab").Invoked).Name);
        // Geometry is the last tab, so Next is disabled there while Back still returns to
        // Component.
        Assert.False(designer.WizardNextCommand.CanExecute(null));
        designer.WizardBackCommand.Execute(null);
        Assert.Equal(DesignerViewModel.Tab.Component, designer.SelectedTab);
    }

    [Fact]
    public void NextIsEnabledOnlyWhileTheTabsBeforeAreValid()
    {
        m_Host.Child("ComponentTab")["IsInvalid"] = true;
        m_Host.Child("GeometryTab")["IsInvalid"] = true;
        var designer = Open();
        // With Component invalid, the wizard cannot pass tab 0.
        Assert.Equal(0, designer.MaxWizardTabIndex);
        Assert.False(designer.WizardNextCommand.CanExecute(null));

        m_Host.Child("ComponentTab")["IsInvalid"] = false;

        // Once Component turns valid, the cap moves to 1, because Geometry is now the first
        // invalid tab.
        Assert.Equal(1, designer.MaxWizardTabIndex);
        Assert.True(designer.WizardNextCommand.CanExecute(null));
        m_Host.Child("GeometryTab")["IsInvalid"] = false;
        // Null means no tab is invalid, so the wizard has no cap.
        Assert.Null(designer.MaxWizardTabIndex);
    }

    [Fact]
    public void AHostChangeMakingTheComponentTabInvalidStopsNext()
    {
        var designer = Open();
        Assert.True(designer.WizardNextCommand.CanExecute(null));

        // The bad length is written first and the tab's IsInvalid flag after it. The view model
        // must take up the flag from the notification before Execute runs, so Next stays on
        // Component.
        m_Host.Child("ComponentTab").Child("CompressionLength")["Value"] = -1.0;
        m_Host.Child("ComponentTab")["IsInvalid"] = true;
        designer.WizardNextCommand.Execute(null);

        Assert.True(designer.ComponentTab.IsInvalid);
        Assert.Contains("MaxWizardTabIndex", m_Changed);
        Assert.False(designer.WizardNextCommand.CanExecute(null));
        Assert.Equal(DesignerViewModel.Tab.Component, designer.SelectedTab);
    }

    [Fact]
    public void TheChoiceListsFollowTheHostsStandardAndRecentValues()
    {
        HostModel units = m_Host.Child("ComponentTab").Child("DefineUnitsAs");
        units.Child("StandardValues").Items.Add(Element(ComponentTabViewModel.UnitSystem.US));
        var designer = Open();
        var unitSystem = designer.ComponentTab.DefineUnitsAs;
        HostModel taper = m_Host.Child("GeometryTab").Child("DefineTaperStyleAs");

        units.Child("StandardValues").Items.Add(Element(ComponentTabViewModel.UnitSystem.Metric));
        // A recent entry may carry the name as a string, yet RecentValues must still yield the
        // enum value Metric.
        units.Child("RecentValues").Items.Add(Element("Metric"));
        // Removing index 0 drops US, leaving only the Metric entry added after Open.
        units.Child("StandardValues").Items.RemoveAt(0);
        taper.Child("RecentValues").Items.Add(Element(GeometryTabViewModel.TaperStyle.Jarno));
        // An add followed by Clear must leave the taper recent list empty, so a reset of the host
        // list has to be followed as well as single adds.
        taper.Child("RecentValues").Items.Clear();

        Assert.Equal(new[] { ComponentTabViewModel.UnitSystem.Metric }, unitSystem.StandardValues);
        Assert.Equal(new[] { ComponentTabViewModel.UnitSystem.Metric }, unitSystem.RecentValues);
        Assert.Empty(designer.GeometryTab.DefineTaperStyleAs.RecentValues);
    }

    [Fact]
    public void AnUnknownUnitNameLeavesTheUnitsAsTheyWere()
    {
        var designer = Open();
        // Names are case sensitive: lower-case metric throws ArgumentException and Value stays US.
        Assert.Throws<ArgumentException>(() => designer.ComponentTab.DefineUnitsAs.AssignValueCommand.Execute("metric"));
        Assert.Equal(ComponentTabViewModel.UnitSystem.US, designer.ComponentTab.DefineUnitsAs.Value);
    }

    [Fact]
    public void ClosingReleasesBothTabsAndTheirEditorsAndStopsNext()
    {
        var designer = Open();
        var componentTab = designer.ComponentTab;
        var pointStyle = designer.GeometryTab.DefinePointStyleAs;
        var pointStyleChanges = new List<string>();
        pointStyle.PropertyChanged += (sender, e) => pointStyleChanges.Add(e.PropertyName);

        designer.Dispose();
        // After disposal, host edits must raise no Value change on the editor and must not fill
        // its StandardValues list.
        m_Host.Child("GeometryTab").Child("DefinePointStyleAs")["Value"] = "Bullnose";
        m_Host.Child("GeometryTab").Child("DefinePointStyleAs").Child("StandardValues").Items.Add(Element("Bullnose"));

        Assert.Null(designer.ComponentTab);
        Assert.Null(designer.GeometryTab);
        Assert.Null(componentTab.ToolNumber);
        Assert.Null(pointStyle.AssignValueCommand);
        Assert.DoesNotContain("Value", pointStyleChanges);
        Assert.Empty(pointStyle.StandardValues);
        // After disposal MaxWizardTabIndex reads 0, keeping the wizard on the first tab.
        Assert.Equal(0, designer.MaxWizardTabIndex);
    }
}
