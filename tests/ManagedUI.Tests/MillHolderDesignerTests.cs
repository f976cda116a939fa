/*
 * Tests the mill holder designer view model against a fake host that it reaches through an
 * IDesigner wrapper. Values, choice editors and commands write to host nodes named after the
 * properties, and the wizard walks the Component, Geometry and Connections tabs. Segments mirrors
 * the host's Segments list, and MaxWizardTabIndex stops at the first tab holding an invalid value.
 * Host state set before Open is read at construction, and later host edits must arrive through
 * notifications. Disposal releases segments, connections and choice editors and stops them
 * following the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cnc.Tool.Applets.MillHolderDesigner.Observable;
using NativeHost;
using PelroLin.ViewModels;
using PelroLin.ViewModels.MillHolderDesigner;
using Xunit;

public unsafe class MillHolderDesignerTests
{
    private readonly HostModel m_Host = new HostModel();

    private DesignerViewModel Open() => new DesignerViewModel(Native.Wrap<IDesigner>(m_Host));

    /// <summary>
    /// Wraps a value under Value for StandardValues and RecentValues entries.
    /// </summary>
    private static HostModel Element(object value) => new HostModel { ["Value"] = value };

    /// <summary>
    /// Builds a segment node whose Top child holds the given number.
    /// </summary>
    private static HostModel Segment(double top)
    {
        var segment = new HostModel();
        segment.Child("Top")["Value"] = top;
        return segment;
    }

    [Fact]
    public void TheUserDescribesTheHolderShapesItsProfileAndReachesTheConnections()
    {
        var designer = Open();
        var changed = new List<string>();
        designer.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

        designer.ManufacturerCode.Value = "H-100";
        designer.DefineUnitsAs.AssignValueCommand.Execute("Metric");
        designer.WizardNextCommand.Execute(null);
        designer.DefineGeometryAs.AssignValueCommand.Execute("Library");
        // InsertBelow is a designer command, so it is recorded on the root host rather than on a
        // child.
        designer.InsertBelowCommand.Execute(null);
        designer.WizardNextCommand.Execute(null);
        designer.MachineSideConnection.ConnectionName.Value = "Spindle";

        Assert.Equal("H-100", m_Host.Child("ManufacturerCode")["Value"]);
        Assert.Equal(DesignerViewModel.UnitSystem.Metric, m_Host.Child("DefineUnitsAs")["Value"]);
        Assert.Equal(DesignerViewModel.GeometrySource.Library, m_Host.Child("DefineGeometryAs")["Value"]);
        Assert.Equal("InsertBelow", Assert.Single(m_Host.Invoked).Name);
        Assert.Equal("Spindle", m_Host.Child("MachineSideConnection").Child("ConnectionName")["Value"]);
        Assert.Equal(DesignerViewModel.DesignerTab.Connections, designer.SelectedTab);
        Assert.Contains("SelectedTab", changed);
        Assert.False(designer.WizardNextCommand.CanExecute(null));
        designer.WizardBackCommand.Execute(null);
        // Two Back steps from Connections reach Component, where Back is disabled.
        designer.WizardBackCommand.Execute(null);
        Assert.False(designer.WizardBackCommand.CanExecute(null));
        Assert.Equal(DesignerViewModel.DesignerTab.Component, designer.SelectedTab);
    }

    [Fact]
    public void NextStopsAtTheFirstInvalidTabAndFollowsTheHostsVerdicts()
    {
        m_Host.Child("ManufacturerCode")["IsInvalid"] = true;
        m_Host.Child("WorkpieceSideConnection")["IsInvalid"] = true;
        var designer = Open();
        // The cap is 0 while ManufacturerCode is invalid and 2 once only WorkpieceSideConnection
        // is, so those two values sit on the first and third tabs.
        Assert.Equal(0, designer.MaxWizardTabIndex);
        Assert.False(designer.WizardNextCommand.CanExecute(null));

        m_Host.Child("ManufacturerCode")["IsInvalid"] = false;
        Assert.Equal(2, designer.MaxWizardTabIndex);
        Assert.True(designer.WizardNextCommand.CanExecute(null));

        // An invalid DefineUnitsAs also brings the cap back to 0, so more than one host value
        // feeds the first tab's check.
        m_Host.Child("DefineUnitsAs")["IsInvalid"] = true;
        Assert.Equal(0, designer.MaxWizardTabIndex);
        m_Host.Child("DefineUnitsAs")["IsInvalid"] = false;
        m_Host.Child("WorkpieceSideConnection")["IsInvalid"] = false;
        // Null means no tab is invalid, so the wizard has no cap.
        Assert.Null(designer.MaxWizardTabIndex);

        // From Geometry, with the first tab invalid again, Next is blocked but Back to the earlier
        // tab is still allowed.
        designer.SelectedTab = DesignerViewModel.DesignerTab.Geometry;
        m_Host.Child("ManufacturerCode")["IsInvalid"] = true;
        Assert.False(designer.WizardNextCommand.CanExecute(null));
        Assert.True(designer.WizardBackCommand.CanExecute(null));
    }

    [Fact]
    public void TheSegmentListFollowsHostAddsAndRemovals()
    {
        HostModel segments = m_Host.Child("Segments");
        segments.Items.Add(Segment(1.0));
        var designer = Open();

        segments.Items.Add(Segment(3.0));
        // The list 1.0, 3.0 becomes 1.0, 2.0, 3.0, and after removing index 0 it becomes 2.0, 3.0.
        segments.Items.Insert(1, Segment(2.0));
        // The first view model is taken before the removal, which must dispose it and null its
        // Top.
        SegmentViewModel removed = designer.Segments[0];
        segments.Items.RemoveAt(0);

        Assert.Equal(new[] { 2.0, 3.0 }, designer.Segments.Select(segment => segment.Top.Value));
        Assert.Null(removed.Top);
    }

    [Fact]
    public void TheChoiceListsFollowTheHostAndAnUnknownNameChangesNothing()
    {
        HostModel units = m_Host.Child("DefineUnitsAs");
        units.Child("StandardValues").Items.Add(Element(DesignerViewModel.UnitSystem.US));
        var designer = Open();
        HostModel geometry = m_Host.Child("DefineGeometryAs");

        units.Child("StandardValues").Items.Add(Element(DesignerViewModel.UnitSystem.Metric));
        units.Child("StandardValues").Items.RemoveAt(0);
        // The recent entry is the string Level and must come out as GeometrySource.Level.
        geometry.Child("RecentValues").Items.Add(Element("Level"));

        Assert.Equal(new[] { DesignerViewModel.UnitSystem.Metric }, designer.DefineUnitsAs.StandardValues);
        Assert.Equal(new[] { DesignerViewModel.GeometrySource.Level }, designer.DefineGeometryAs.RecentValues);
        // File is not a GeometrySource name, so Execute throws and Value keeps Model.
        Assert.Throws<ArgumentException>(() => designer.DefineGeometryAs.AssignValueCommand.Execute("File"));
        Assert.Equal(DesignerViewModel.GeometrySource.Model, designer.DefineGeometryAs.Value);
    }

    [Fact]
    public void ClosingReleasesEveryPartAndStopsFollowingTheHost()
    {
        // An empty node is enough to yield one segment view model to check disposal on.
        m_Host.Child("Segments").Items.Add(new HostModel());
        var designer = Open();
        var segment = designer.Segments[0];
        var units = designer.DefineUnitsAs;
        var connection = designer.WorkpieceSideConnection;
        var unitChanges = new List<string>();
        units.PropertyChanged += (sender, e) => unitChanges.Add(e.PropertyName);

        designer.Dispose();
        // After disposal, host edits must raise no Value change on the units editor and must not
        // refill its RecentValues.
        m_Host.Child("DefineUnitsAs")["Value"] = "Metric";
        m_Host.Child("DefineUnitsAs").Child("RecentValues").Items.Add(Element("Metric"));

        Assert.Null(designer.Segments);
        Assert.Null(designer.MachineSideConnection);
        Assert.Null(segment.Top);
        Assert.Null(connection.ConnectionTypes);
        Assert.Null(units.AssignValueCommand);
        Assert.DoesNotContain("Value", unitChanges);
        Assert.Empty(units.RecentValues);
        Assert.Equal(0, designer.MaxWizardTabIndex);
    }
}
