/*
 * Checks the tool assembly mating view model: mate commands become named host invocations, and the
 * stop-on-contact option syncs both ways with its host child. Disposal raises one change per
 * released member and then stops observing.
 */
using System.Collections.Generic;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class ToolAssemblyMatingTests
{
    [Fact]
    public void TheUserMatesThroughTheHostAndChoosesToStopOnContact()
    {
        var host = new HostModel();
        var mating = new ToolAssemblyMatingViewModel(Native.Wrap<IToolAssemblyMating>(host));

        mating.MatePerpendicularCommand.Execute(null);
        mating.MateDynamicCommand.Execute(null);
        mating.IsStoppingOnContact.Value = true;

        Assert.Equal(new[] { "MatePerpendicular", "MateDynamic" }, host.Invoked.ConvertAll(call => call.Name));
        Assert.Equal(true, host.Child("IsStoppingOnContact")["Value"]);
        host.Child("IsStoppingOnContact")["Value"] = false;
        Assert.False(mating.IsStoppingOnContact.Value);
    }

    [Fact]
    public void DisposalReleasesTheCommandsAndTheOptionOnceAndStopsObserving()
    {
        var host = new HostModel();
        var mating = new ToolAssemblyMatingViewModel(Native.Wrap<IToolAssemblyMating>(host));
        var changed = new List<string>();
        mating.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
        var command = mating.MateCoincidentCommand;

        mating.Dispose();
        // A second Dispose must add no further notifications, as the exact list below shows.
        mating.Dispose();
        host["IsStoppingOnContact"] = true;

        // Disposal announces each released member in this order: the four mate commands, then the
        // option.
        Assert.Equal(new[] { "MateCoincidentCommand", "MatePerpendicularCommand", "MateParallelCommand", "MateDynamicCommand", "IsStoppingOnContact" }, changed);
        Assert.Null(mating.IsStoppingOnContact);
        // The captured command is disabled once released.
        Assert.False(command.CanExecute(null));
    }
}
