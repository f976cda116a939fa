/*
 * Tests the standard-size tool list view model against a HostModel whose child lists back its grid
 * rows, column names, column display indexes and search filter. Rows added before or after
 * construction are expected to appear in host order. Search text and filter choices write through,
 * a column index edit reaches its host row, and the reset command is the only host call. The
 * measurement filter offers the host's standard and recent values, reads as US before any value is
 * set, and rejects unknown names. Disposal releases each list and the filter once and stops
 * following the host.
 */
using System;
using System.Collections.Generic;
using Cnc.Tool.Applets.MillToolDesigner.Observable;
using NativeHost;
using PelroLin.ViewModels.MillToolDesigner;
using Xunit;
using static PelroLin.ViewModels.MillToolDesigner.StandardSizeToolListViewModel;

public unsafe class StandardSizeToolListTests
{
    private readonly HostModel m_Host = new HostModel();
    private readonly List<string> m_Changed = new List<string>();

    private StandardSizeToolListViewModel Open()
    {
        var viewModel = new StandardSizeToolListViewModel(Native.Wrap<IStandardSizeToolList>(m_Host));
        viewModel.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        return viewModel;
    }

    /// <summary>
    /// Builds a host row whose only value is stored under name; used both for tool rows (Diameter)
    /// and for single-valued list entries (Value).
    /// </summary>
    private static HostModel Item(string name, object value)
    {
        var item = new HostModel();
        item[name] = value;
        return item;
    }

    [Fact]
    public void TheUserSearchesFiltersAndReordersTheHostsGrid()
    {
        m_Host.Child("StandardSizeToolReferences").Items.Add(Item("Diameter", 6.5));
        var list = Open();
        // Added after Open, so this row must arrive through the view model's subscription; the
        // rows are expected in the order 6.5, then 3.0.
        m_Host.Child("StandardSizeToolReferences").Items.Add(Item("Diameter", 3.0));
        m_Host.Child("DrillColumnNames").Items.Add(Item("Value", DrillColumnName.Diameter));
        m_Host.Child("DrillColumnDisplayIndexes").Items.Add(Item("Value", 0));

        list.ToolSearchText.Value = "6.5";
        // The filter is set by name; the string Metric becomes the MeasurementSystemFilter enum
        // value written to the host child.
        list.MeasurementSystemFilterSetTo.AssignValueCommand.Execute("Metric");
        list.DrillColumnDisplayIndexes[0].Value = 2;
        list.ResetStandardSizeDataGridCommand.Execute(null);

        Assert.Equal(new[] { 6.5, 3.0 }, new[] { list.StandardSizeToolReferences[0].Diameter, list.StandardSizeToolReferences[1].Diameter });
        Assert.Equal("6.5", m_Host.Child("ToolSearchText")["Value"]);
        Assert.Equal(MeasurementSystemFilter.Metric, m_Host.Child("MeasurementSystemFilterSetTo")["Value"]);
        Assert.Equal(2, m_Host.Child("DrillColumnDisplayIndexes").Items[0]["Value"]);
        Assert.Equal("ResetStandardSizeDataGrid", Assert.Single(m_Host.Invoked).Name);
        // A drill column entry displays as its enum name through ToString.
        Assert.Equal("Diameter", list.DrillColumnNames[0].ToString());
        // DrillSearchColumns is expected to be a DrillColumnName array whose first entry is All.
        Assert.Equal(DrillColumnName.All, Assert.IsType<DrillColumnName[]>(list.DrillSearchColumns)[0]);
    }

    [Fact]
    public void TheMeasurementFilterIsUsUntilSetAndOffersTheHostsValues()
    {
        HostModel filter = m_Host.Child("MeasurementSystemFilterSetTo");
        filter.Child("StandardValues").Items.Add(Item("Value", MeasurementSystemFilter.US));
        var list = Open();
        var changes = new List<string>();
        list.MeasurementSystemFilterSetTo.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

        // No Value has been set on the filter child yet, and the view model reports US.
        Assert.Equal(MeasurementSystemFilter.US, list.MeasurementSystemFilterSetTo.Value);
        filter.Child("StandardValues").Items.Add(Item("Value", MeasurementSystemFilter.Both));
        // A recent value stored as the string Metric is expected to surface as the enum Metric.
        filter.Child("RecentValues").Items.Add(Item("Value", "Metric"));
        // Removing standard index 0 drops US, leaving only Both.
        filter.Child("StandardValues").Items.RemoveAt(0);
        filter["Value"] = MeasurementSystemFilter.Both;

        Assert.Equal(new[] { MeasurementSystemFilter.Both }, list.MeasurementSystemFilterSetTo.StandardValues);
        Assert.Equal(new[] { MeasurementSystemFilter.Metric }, list.MeasurementSystemFilterSetTo.RecentValues);
        Assert.Equal(MeasurementSystemFilter.Both, list.MeasurementSystemFilterSetTo.Value);
        // Only the final host write of Value raises a property change on the filter; the list
        // edits raise none.
        Assert.Equal(new[] { "Value" }, changes);
        // Name matching is case-sensitive: lower-case metric throws and leaves Both in place.
        Assert.Throws<ArgumentException>(() => list.MeasurementSystemFilterSetTo.AssignValueCommand.Execute("metric"));
        Assert.Equal(MeasurementSystemFilter.Both, list.MeasurementSystemFilterSetTo.Value);
    }

    [Fact]
    public void AColumnListNamesItsColumnsAndDisposesWhatTheHostRemoves()
    {
        // Entries hold integer values that each column view model turns into a name for ToString.
        m_Host.Child("TapDrillColumnNames").Items.Add(Item("Value", 5));
        m_Host.Child("TapDrillColumnNames").Items.Add(Item("Value", 1));
        var list = Open();
        TapDrillColumnNameValueViewModel removed = list.TapDrillColumnNames[0];
        var removedChanges = new List<string>();
        removed.PropertyChanged += (sender, e) => removedChanges.Add(e.PropertyName);

        HostModel threads = m_Host.Child("TapDrillColumnNames").Items[0];
        Assert.Equal("Threads", removed.ToString());
        // Removing the first host entry disposes its view model, so the later write to that
        // detached row raises nothing on it.
        m_Host.Child("TapDrillColumnNames").Items.RemoveAt(0);
        threads["Value"] = 6;

        Assert.Equal("Name", Assert.Single(list.TapDrillColumnNames).ToString());
        Assert.Empty(removedChanges);
    }

    [Fact]
    public void DisposalReleasesEveryListOnceAndStopsFollowingTheHost()
    {
        var list = Open();
        var references = list.StandardSizeToolReferences;
        var filter = list.MeasurementSystemFilterSetTo;
        var command = list.ResetStandardSizeDataGridCommand;

        list.Dispose();
        m_Changed.Clear();
        list.Dispose();
        // Post-disposal host edits to the row list, the filter's standard values and a top-level
        // property; none may reach the captured lists or raise changes.
        m_Host.Child("StandardSizeToolReferences").Items.Add(new HostModel());
        m_Host.Child("MeasurementSystemFilterSetTo").Child("StandardValues").Items.Add(new HostModel());
        m_Host["HasErrors"] = true;

        Assert.Null(list.StandardSizeToolReferences);
        Assert.Null(list.MeasurementSystemFilterSetTo);
        // The list captured before disposal stays empty, so it was detached rather than kept in
        // step.
        Assert.Empty(references);
        Assert.Empty(filter.StandardValues);
        // The reset command captured earlier can no longer execute.
        Assert.False(command.CanExecute(null));
        Assert.Empty(m_Changed);
    }
}
