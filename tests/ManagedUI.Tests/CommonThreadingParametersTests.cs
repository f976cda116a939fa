/*
 * Drives the threading-parameter view model through a model that wraps a host object. Scalar
 * properties and the units enum are written through to the host and raise PropertyChanged. The
 * pitch values stay two-way with their host children, and validity follows those children's
 * IsInvalid flags. A second constructor builds the view model from plain values with no host.
 */
using System;
using System.Collections.Generic;
using NativeHost;
using PelroLin.Implementations;
using PelroLin.ViewModels;
using Xunit;

public class CommonThreadingParametersTests
{
    private readonly HostModel m_Host = new HostModel();
    private readonly List<string> m_Changed = new List<string>();

    private CommonThreadingParametersViewModel Open()
    {
        // Each notification name is recorded in order, so the tests can check exactly which
        // properties were raised.
        var viewModel = new CommonThreadingParametersViewModel(new CommonThreadingParametersModel(m_Host));
        viewModel.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        return viewModel;
    }

    [Fact]
    public void TheUserSetsThePitchesAndUnitsAndTheHostJudgesThem()
    {
        var parameters = Open();

        // The units command takes the enum member's name as a string and parses it.
        parameters.EnumThreadingUnitsByCommand.Execute("Pitch");
        parameters.ThreadHeight = 0.8;
        // MinPitch is set from the view model and MaxPitch from the host, covering both
        // directions; neither raises on the parent, which raises only ThreadingUnitsBy and
        // ThreadHeight.
        parameters.MinPitch.Value = 1.5;
        m_Host.Child("MaxPitch")["Value"] = 3.0;

        Assert.Equal(CommonThreadingParametersViewModel.ThreadingUnits.Pitch, m_Host["ThreadingUnitsBy"]);
        Assert.Equal(new[] { "ThreadingUnitsBy", "ThreadHeight" }, m_Changed);
        Assert.Equal(1.5, m_Host.Child("MinPitch")["Value"]);
        Assert.Equal(3.0, parameters.MaxPitch.Value);
        Assert.True(parameters.IsValid());
    }

    [Fact]
    public void AnUnknownUnitsNameLeavesTheUnitsAsTheyWere()
    {
        var parameters = Open();
        parameters.EnumThreadingUnitsByCommand.Execute("Pitch");

        // Parsing is case-sensitive: "pitch" throws ArgumentException, and the Pitch value set
        // before it stays.
        Assert.Throws<ArgumentException>(() => parameters.EnumThreadingUnitsByCommand.Execute("pitch"));
        Assert.Equal(CommonThreadingParametersViewModel.ThreadingUnits.Pitch, parameters.ThreadingUnitsBy);
    }

    [Theory]
    [InlineData("MinPitch")]
    [InlineData("MaxPitch")]
    public void EitherInvalidPitchMakesTheParametersInvalid(string pitch)
    {
        var parameters = Open();
        // Flagging one pitch child alone is enough to make the whole set invalid.
        m_Host.Child(pitch)["IsInvalid"] = true;
        Assert.False(parameters.IsValid());
    }

    [Fact]
    public void TheValueConstructorCarriesEveryValueToTheViewModel()
    {
        // The arguments, in order, are thread height, number of roughs, rough, units, cut-in
        // angle, min pitch and max pitch, as the assertions below pair them.
        var parameters = new CommonThreadingParametersViewModel(0.8, 4, 0.1, CommonThreadingParametersViewModel.ThreadingUnits.Pitch, 29.5, 1.25, 2.5);

        Assert.Equal(0.8, parameters.ThreadHeight);
        Assert.Equal(4, parameters.NumberOfRoughs);
        Assert.Equal(0.1, parameters.Rough);
        Assert.Equal(CommonThreadingParametersViewModel.ThreadingUnits.Pitch, parameters.ThreadingUnitsBy);
        Assert.Equal(29.5, parameters.CutInAngleOfApproach);
        Assert.Equal(1.25, parameters.MinPitch.Value);
        Assert.Equal(2.5, parameters.MaxPitch.Value);
    }
}
