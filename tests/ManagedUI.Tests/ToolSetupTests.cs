/*
 * Tests the tool setup view model, which maps turret and spindle options to enums chosen by name
 * and binds orientation angles to host children. It sends direction picks as host calls and
 * derives IsValid from the angles. m_Changed gathers the view model's own notifications for the
 * disposal check. After disposal, host writes to options or angles reach nothing.
 */
using System;
using System.Collections.Generic;
using ManagedUI.Interop;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class ToolSetupTests
{
    private readonly HostModel m_Host = new HostModel();
    private readonly List<string> m_Changed = new List<string>();

    private ToolSetupViewModel Open()
    {
        var viewModel = new ToolSetupViewModel(Native.Wrap<IToolSetup>(m_Host));
        viewModel.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        return viewModel;
    }

    [Fact]
    public void TheUserSetsTheMachineOrientationAndTheHostPicksDirections()
    {
        var toolSetup = Open();
        var angleChanges = new List<string>();
        toolSetup.AxialRotationAngle.PropertyChanged += (sender, e) => angleChanges.Add(e.PropertyName);

        // Bottom is parsed into TurretPosition and written to the host as the enum value.
        toolSetup.EnumTurretPositionOptionCommand.Execute("Bottom");
        toolSetup.MountingAngle.Value = 12.5;
        toolSetup.SelectPlungeDirectionCommand.Execute(null);
        m_Host.Child("AxialRotationAngle")["Value"] = 30.0;

        Assert.Equal(ToolSetupViewModel.TurretPosition.Bottom, toolSetup.TurretPositionOption);
        Assert.Equal(ToolSetupViewModel.TurretPosition.Bottom, m_Host["TurretPositionOption"]);
        // Checked with Contains rather than an exact list, so other notifications may accompany
        // it.
        Assert.Contains("TurretPositionOption", m_Changed);
        Assert.Equal(12.5, m_Host.Child("MountingAngle")["Value"]);
        Assert.Equal("SelectPlungeDirection", Assert.Single(m_Host.Invoked).Name);
        Assert.Equal(30.0, toolSetup.AxialRotationAngle.Value);
        // The host write to AxialRotationAngle raises Value on that object once.
        Assert.Equal(new[] { "Value" }, angleChanges);
    }

    [Fact]
    public void AnUnknownOptionNameLeavesTheOptionAsItWas()
    {
        var toolSetup = Open();
        toolSetup.EnumSpindleRotationOptionCommand.Execute("Clockwise");

        // Case matters: clockwise throws and the option stays Clockwise.
        Assert.Throws<ArgumentException>(() => toolSetup.EnumSpindleRotationOptionCommand.Execute("clockwise"));
        Assert.Equal(ToolSetupViewModel.SpindleRotation.Clockwise, toolSetup.SpindleRotationOption);
    }

    [Fact]
    public void TheAnglesDecideValidity()
    {
        var toolSetup = Open();
        Assert.True(toolSetup.IsValid());
        // Setting IsInvalid on a single angle's host child is enough to make the whole setup
        // invalid.
        m_Host.Child("AxialRotationAngle")["IsInvalid"] = true;
        Assert.False(toolSetup.IsValid());
    }

    [Fact]
    public void DisposalReleasesCommandsAndValuesOnceAndStopsObserving()
    {
        var toolSetup = Open();
        var command = toolSetup.SelectFeedDirectionCommand;
        EditableDoubleViewModel angle = toolSetup.MountingAngle;
        var angleChanges = new List<string>();
        angle.PropertyChanged += (sender, e) => angleChanges.Add(e.PropertyName);

        toolSetup.Dispose();
        m_Changed.Clear();
        toolSetup.Dispose();
        // Post-disposal writes to an option and an angle child; neither the view model nor the
        // released angle may raise anything.
        m_Host["TurretPositionOption"] = "Top";
        m_Host.Child("MountingAngle")["Value"] = 1.0;

        Assert.Null(toolSetup.SelectFeedDirectionCommand);
        Assert.Null(toolSetup.MountingAngle);
        // The captured command still exists but can no longer execute.
        Assert.False(command.CanExecute(null));
        Assert.Empty(m_Changed);
        Assert.Empty(angleChanges);
    }
}
