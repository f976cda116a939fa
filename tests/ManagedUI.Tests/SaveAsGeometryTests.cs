/*
 * Exercises the save-as-geometry manager view model against an in-memory HostModel. Each test
 * opens the view model over the wrapped host and records every PropertyChanged name into
 * m_Changed. It then drives commands and values, and checks both what the host received and what
 * the view model raised. The host's On handlers let it answer a command by writing values, so
 * those effects reach the view model only through the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NativeHost;
using PelroLin.Interop;
using Xunit;

public unsafe class SaveAsGeometryTests
{
    private readonly HostModel m_Host = new HostModel();
    /// <summary>
    /// Property names raised by the manager, in order; Open subscribes before any test step runs.
    /// </summary>
    private readonly List<string> m_Changed = new List<string>();

    private SaveAsGeometryManagerViewModel Open()
    {
        var viewModel = new SaveAsGeometryManagerViewModel(Native.Wrap<ISaveAsGeometryManager>(m_Host));
        viewModel.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        return viewModel;
    }

    [Fact]
    public void TheUserChoosesTheGeometryTheHostPicksLevelAndFileThenTheUserSaves()
    {
        var manager = Open();
        // Registered before the commands execute, so the host writes Level when SelectLevel is
        // invoked; the assertion later reads 20 back through manager.Level, showing host-side
        // writes reach the view model.
        m_Host.On("SelectLevel", parameter => m_Host.Child("Level")["Value"] = 20);
        m_Host.On("SelectFileBrowse", parameter => m_Host.Child("File")["Value"] = "part.esf");

        manager.EnumGeometryOptionCommand.Execute("Both");
        manager.MakeLevelMainLevel.Value = true;
        manager.SelectLevelCommand.Execute(null);
        manager.SelectFileBrowseCommand.Execute(null);
        manager.OKCommand.Execute(null);

        Assert.Equal(SaveAsGeometryManagerViewModel.Geometry.Both, m_Host["GeometryOption"]);
        // The manager itself is expected to raise only GeometryOption; the MakeLevelMainLevel edit
        // and the host writes to Level and File add no names here.
        Assert.Equal(new[] { "GeometryOption" }, m_Changed);
        Assert.Equal(true, m_Host.Child("MakeLevelMainLevel")["Value"]);
        Assert.Equal(20, manager.Level.Value);
        Assert.Equal("part.esf", manager.File.Value);
        // Invocations are recorded in order; the enum command and the MakeLevelMainLevel edit are
        // not host calls, so only these three names appear.
        Assert.Equal(new[] { "SelectLevel", "SelectFileBrowse", "OK" }, m_Host.Invoked.Select(call => call.Name));
    }

    [Fact]
    public void AnUnknownGeometryNameLeavesTheOptionAsItWas()
    {
        var manager = Open();
        manager.EnumGeometryOptionCommand.Execute("Solids");

        // An unrecognized name throws ArgumentException, and the next assertion requires the
        // option set by the earlier call, Solids, to survive the failed parse.
        Assert.Throws<ArgumentException>(() => manager.EnumGeometryOptionCommand.Execute("Profile"));
        Assert.Equal(SaveAsGeometryManagerViewModel.Geometry.Solids, manager.GeometryOption);
    }

    [Fact]
    public void DisposalReleasesCommandsAndEveryKindOfValueAndStopsObserving()
    {
        var manager = Open();
        var cancel = manager.CancelCommand;

        manager.Dispose();
        // Cleared between the two Dispose calls, so the second call and the later host write must
        // raise nothing; a repeated Dispose is expected to be harmless.
        m_Changed.Clear();
        manager.Dispose();
        // A host-side write after disposal; the empty m_Changed check shows the manager no longer
        // observes the host.
        m_Host["GeometryOption"] = "Both";

        Assert.Null(manager.CancelCommand);
        Assert.Equal(new object[] { null, null, null }, new object[] { manager.Level, manager.IncrementLevels, manager.File });
        // The command captured before disposal still exists but must report that it cannot
        // execute.
        Assert.False(cancel.CanExecute(null));
        Assert.Empty(m_Changed);
    }
}
