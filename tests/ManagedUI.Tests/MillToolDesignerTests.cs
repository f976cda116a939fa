/*
 * Tests the mill tool designer view model, whose wizard runs through four tabs from Tool to
 * Coolant. Open wraps the shared HostModel as an IDesigner and records PropertyChanged names in
 * m_Changed. The type group selection is tied both ways to the host's DefineToolAs: the selected
 * item follows the host tool type, and picking an item or clearing the selection writes the type
 * back. Choice editors turn enum names or enum values from host StandardValues and RecentValues
 * lists into enum values. Any invalid value on the Tool tab caps the wizard at tab 0. Disposal
 * releases editors and dimension values and stops them following the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cnc.Tool.Applets.MillToolDesigner.Observable;
using NativeHost;
using PelroLin.ViewModels.MillToolDesigner;
using Xunit;

public unsafe class MillToolDesignerTests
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
    /// Makes a host node with one named property, used for type group items and for the Value
    /// entries of choice lists.
    /// </summary>
    private static HostModel Element(string name, object value)
    {
        var element = new HostModel();
        element[name] = value;
        return element;
    }

    /// <summary>
    /// Adds a type group item whose DefineToolAs holds the tool type and whose GroupTypeBy holds
    /// its group; the designer matches the selection against these by tool type.
    /// </summary>
    private void AddTypeGroup(DesignerViewModel.Type type, DesignerViewModel.TypeGroup group)
    {
        HostModel item = Element("DefineToolAs", type);
        item["GroupTypeBy"] = group;
        m_Host.Child("TypeGroupItems").Items.Add(item);
    }

    [Fact]
    public void TheUserDesignsAnEndmillThroughTheFourTabs()
    {
        AddTypeGroup(DesignerViewModel.Type.FlatEndmill, DesignerViewModel.TypeGroup.Milling);
        var designer = Open();

        // Choosing the single type group item writes its tool type to the root host's
        // DefineToolAs.
        designer.SelectedTypeGroupItem = designer.TypeGroupItems.Single();
        designer.ToolNumber.Value = 12;
        designer.DefineHelixAs.AssignValueCommand.Execute("Up");
        designer.WizardNextCommand.Execute(null);
        // OverallLength wraps an inner value, so the number lands at the OverallLength node, then
        // its Value node, under Value.
        designer.OverallLength.Value.Value = 75.0;
        // SelectValue goes to the CuttingLength host node, not to the root.
        designer.CuttingLength.SelectValueCommand.Execute(null);
        designer.DefinePrimaryCornerTreatmentAs.AssignValueCommand.Execute("CornerRadius");
        designer.WizardNextCommand.Execute(null);
        // CalculateFeedsAndSpeeds is a designer command, so it is the only call recorded on the
        // root host.
        designer.CalculateFeedsAndSpeedsCommand.Execute(null);
        designer.WizardNextCommand.Execute(null);

        Assert.Equal(DesignerViewModel.Type.FlatEndmill, m_Host["DefineToolAs"]);
        Assert.Equal(12, m_Host.Child("ToolNumber")["Value"]);
        Assert.Equal(DesignerViewModel.HelixType.Up, m_Host.Child("DefineHelixAs")["Value"]);
        Assert.Equal(75.0, m_Host.Child("OverallLength").Child("Value")["Value"]);
        Assert.Equal("SelectValue", Assert.Single(m_Host.Child("CuttingLength").Invoked).Name);
        Assert.Equal(DesignerViewModel.CornerTreatment.CornerRadius, designer.DefinePrimaryCornerTreatmentAs.Value);
        Assert.Equal("CalculateFeedsAndSpeeds", Assert.Single(m_Host.Invoked).Name);
        Assert.Equal(DesignerViewModel.DesignerTab.Coolant, designer.SelectedTab);
        Assert.Contains("SelectedTab", m_Changed);
        // Coolant is the last tab, so Next is disabled there.
        Assert.False(designer.WizardNextCommand.CanExecute(null));
    }

    [Fact]
    public void TheSelectedTypeGroupFollowsTheToolTypeAndWritesItBack()
    {
        AddTypeGroup(DesignerViewModel.Type.StandardDrill, DesignerViewModel.TypeGroup.Holemaking);
        AddTypeGroup(DesignerViewModel.Type.BarrelMill, DesignerViewModel.TypeGroup.AcceleratedFinishing);
        m_Host["DefineToolAs"] = DesignerViewModel.Type.BarrelMill;
        var designer = Open();
        // At Open the selection is the item whose tool type matches the host's DefineToolAs, here
        // the BarrelMill item in the AcceleratedFinishing group.
        Assert.Equal(DesignerViewModel.TypeGroup.AcceleratedFinishing, designer.SelectedTypeGroupItem.GroupTypeBy);

        designer.SelectedTypeGroupItem = designer.TypeGroupItems.First();
        Assert.Equal(DesignerViewModel.Type.StandardDrill, designer.DefineToolAs);
        m_Changed.Clear();
        // Setting the item that is already selected must raise nothing.
        designer.SelectedTypeGroupItem = designer.SelectedTypeGroupItem;
        Assert.Empty(m_Changed);

        // Clearing the selection writes Type.Undefined to the host and raises
        // SelectedTypeGroupItem and then DefineToolAs, in that order.
        designer.SelectedTypeGroupItem = null;
        Assert.Equal(DesignerViewModel.Type.Undefined, m_Host["DefineToolAs"]);
        Assert.Equal(new[] { "SelectedTypeGroupItem", "DefineToolAs" }, m_Changed);
    }

    [Fact]
    public void TheUnitSystemAndTheSelectedTypeGroupFollowTheHost()
    {
        AddTypeGroup(DesignerViewModel.Type.StandardDrill, DesignerViewModel.TypeGroup.Holemaking);
        AddTypeGroup(DesignerViewModel.Type.BarrelMill, DesignerViewModel.TypeGroup.AcceleratedFinishing);
        m_Host["IsMetricSelected"] = true;
        var designer = Open();
        Assert.True(designer.IsMetricSelected);

        m_Host["IsMetricSelected"] = false;
        // A host tool type change after Open moves the selection to the matching item, here the
        // last one.
        m_Host["DefineToolAs"] = DesignerViewModel.Type.BarrelMill;

        Assert.False(designer.IsMetricSelected);
        Assert.Same(designer.TypeGroupItems.Last(), designer.SelectedTypeGroupItem);
    }

    [Fact]
    public void NextStopsAtTheToolTabWhileOneOfItsValuesIsInvalid()
    {
        // HeadNumber being invalid caps the wizard at 0, and on the first tab both Next and Back
        // are disabled.
        m_Host.Child("HeadNumber")["IsInvalid"] = true;
        var designer = Open();
        Assert.Equal(0, designer.MaxWizardTabIndex);
        Assert.False(designer.WizardNextCommand.CanExecute(null));
        Assert.False(designer.WizardBackCommand.CanExecute(null));

        m_Host.Child("HeadNumber")["IsInvalid"] = false;
        // Null means no tab is invalid, so Next can move on to Geometry.
        Assert.Null(designer.MaxWizardTabIndex);
        designer.WizardNextCommand.Execute(null);
        Assert.Equal(DesignerViewModel.DesignerTab.Geometry, designer.SelectedTab);

        // An invalid Chuck also caps the wizard at 0, so Next from Geometry does nothing while
        // Back still reaches Tool.
        m_Host.Child("Chuck")["IsInvalid"] = true;
        Assert.Equal(0, designer.MaxWizardTabIndex);
        designer.WizardNextCommand.Execute(null);
        Assert.Equal(DesignerViewModel.DesignerTab.Geometry, designer.SelectedTab);
        designer.WizardBackCommand.Execute(null);
        Assert.Equal(DesignerViewModel.DesignerTab.Tool, designer.SelectedTab);
    }

    [Fact]
    public void TheChoiceListsFollowTheHostsStandardAndRecentValues()
    {
        HostModel threadForm = m_Host.Child("DefineThreadFormAs");
        threadForm.Child("StandardValues").Items.Add(Element("Value", DesignerViewModel.ThreadForm.Acme));
        var designer = Open();
        HostModel shankStyle = m_Host.Child("DefineShankStyleAs");
        HostModel rendering = m_Host.Child("RenderAntiCollisionModelAs");

        // The string Metric must map to ThreadForm.Metric, and removing index 0 drops Acme.
        threadForm.Child("StandardValues").Items.Add(Element("Value", "Metric"));
        threadForm.Child("StandardValues").Items.RemoveAt(0);
        threadForm.Child("RecentValues").Items.Add(Element("Value", DesignerViewModel.ThreadForm.ButtressPush));
        shankStyle.Child("RecentValues").Items.Add(Element("Value", DesignerViewModel.ShankStyle.Tapered));
        rendering.Child("StandardValues").Items.Add(Element("Value", DesignerViewModel.ModelRendering.Wireframe));
        // After an add and then a Clear, the anti-collision list is empty. The parametric list,
        // which is never touched, must be empty too.
        rendering.Child("StandardValues").Items.Clear();

        Assert.Equal(new[] { DesignerViewModel.ThreadForm.Metric }, designer.DefineThreadFormAs.StandardValues);
        Assert.Equal(new[] { DesignerViewModel.ThreadForm.ButtressPush }, designer.DefineThreadFormAs.RecentValues);
        Assert.Equal(new[] { DesignerViewModel.ShankStyle.Tapered }, designer.DefineShankStyleAs.RecentValues);
        Assert.Empty(designer.RenderAntiCollisionModelAs.StandardValues);
        Assert.Empty(designer.RenderParametricModelAs.StandardValues);
    }

    [Fact]
    public void AnUnknownTipTreatmentNameLeavesTheValueAsItWas()
    {
        var designer = Open();
        // Lower-case bottoming is rejected and Value stays Plug.
        Assert.Throws<ArgumentException>(() => designer.DefineTapTipTreatmentAs.AssignValueCommand.Execute("bottoming"));
        Assert.Equal(DesignerViewModel.TapTipTreatment.Plug, designer.DefineTapTipTreatmentAs.Value);
    }

    [Fact]
    public void ClosingReleasesTheEditorsAndDimensionsAndStopsFollowingTheHost()
    {
        var designer = Open();
        var tipTreatment = designer.DefineTapTipTreatmentAs;
        var neckLength = designer.NeckLength;
        var tipChanges = new List<string>();
        tipTreatment.PropertyChanged += (sender, e) => tipChanges.Add(e.PropertyName);

        designer.Dispose();
        // After disposal, host edits must raise no Value change on the editor and must not fill
        // its StandardValues.
        m_Host.Child("DefineTapTipTreatmentAs")["Value"] = "Bottoming";
        m_Host.Child("DefineTapTipTreatmentAs").Child("StandardValues").Items.Add(Element("Value", "Bottoming"));

        Assert.Null(designer.DefineTapTipTreatmentAs);
        Assert.Null(designer.NeckLength);
        // The dimension object is disposed too, so its own Value is null.
        Assert.Null(neckLength.Value);
        Assert.Null(tipTreatment.AssignValueCommand);
        Assert.DoesNotContain("Value", tipChanges);
        Assert.Empty(tipTreatment.StandardValues);
    }
}
