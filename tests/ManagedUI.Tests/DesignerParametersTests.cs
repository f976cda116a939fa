/*
 * Drives the designer-parameters view model over a wrapped host. Each editable value writes
 * through to its host child and raises Value when the host changes it. The compute command is
 * forwarded to the host by name. A child flagged IsInvalid, such as SpringCuts or BackoffPercent,
 * makes the set invalid. Disposal nulls the command and the values and stops all notifications.
 */
using System.Collections.Generic;
using System.Linq;
using ManagedUI.Interop;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class DesignerParametersTests
{
    private readonly HostModel m_Host = new HostModel();

    private DesignerParametersViewModel Open()
    {
        return new DesignerParametersViewModel(Native.Wrap<IDesignerParameters>(m_Host));
    }

    [Fact]
    public void TheUserEntersCuttingValuesAndTheHostComputesThemFromTheMaterial()
    {
        var parameters = Open();
        // The host's handler writes the feed rate, so the view model learns the computed value
        // only from the host, as a single Value change on FeedRate.
        m_Host.On("ComputeFromMaterial", parameter => m_Host.Child("FeedRate")["Value"] = 0.25);
        var feedChanges = new List<string>();
        parameters.FeedRate.PropertyChanged += (sender, e) => feedChanges.Add(e.PropertyName);

        parameters.SpindleSpeed.Value = 1200;
        parameters.FinishAllowance.Value = 0.1;
        parameters.ComputeFromMaterialCommand.Execute(null);

        Assert.Equal(1200, m_Host.Child("SpindleSpeed")["Value"]);
        Assert.Equal(0.1, m_Host.Child("FinishAllowance")["Value"]);
        Assert.Equal("ComputeFromMaterial", Assert.Single(m_Host.Invoked).Name);
        Assert.Equal(0.25, parameters.FeedRate.Value);
        Assert.Equal(new[] { "Value" }, feedChanges);
        // The material enum ends with Unknown, and each unit list offers two choices.
        Assert.Equal(DesignerParametersViewModel.InsertMaterial.Unknown, parameters.InsertMaterials.Last());
        Assert.Equal(2, parameters.SpindleSpeedUnit.Count());
        Assert.Equal(2, parameters.FeedRateUnits.Count());
    }

    [Fact]
    public void AnyInvalidValueMakesTheParametersInvalid()
    {
        var parameters = Open();
        Assert.True(parameters.IsValid());
        m_Host.Child("SpringCuts")["IsInvalid"] = true;
        Assert.False(parameters.IsValid());
        // Clearing SpringCuts and then flagging BackoffPercent shows that validity is worked out
        // from the current flags each time, not kept from before.
        m_Host.Child("SpringCuts")["IsInvalid"] = false;
        m_Host.Child("BackoffPercent")["IsInvalid"] = true;
        Assert.False(parameters.IsValid());
    }

    [Fact]
    public void DisposalReleasesTheCommandAndValuesAndStopsObserving()
    {
        var parameters = Open();
        var command = parameters.ComputeFromMaterialCommand;
        EditableIntViewModel spindleSpeed = parameters.SpindleSpeed;
        var changed = new List<string>();
        parameters.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
        spindleSpeed.PropertyChanged += (sender, e) => changed.Add("SpindleSpeed." + e.PropertyName);

        // Disposal itself raises SpindleSpeed on the parent as it drops that value; the list is
        // cleared so that only later notifications count.
        parameters.Dispose();
        Assert.Contains("SpindleSpeed", changed);
        changed.Clear();
        // The second Dispose and the host changes after it raise nothing, and the command taken
        // earlier reports that it cannot run.
        parameters.Dispose();
        m_Host["FeedRateUnit"] = "UnitsPerMinute";
        m_Host.Child("SpindleSpeed")["Value"] = 10;

        Assert.Null(parameters.ComputeFromMaterialCommand);
        Assert.Null(parameters.StockClearance);
        Assert.False(command.CanExecute(null));
        Assert.Empty(changed);
    }
}
