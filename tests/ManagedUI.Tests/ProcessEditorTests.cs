/*
 * Tests the save-as-geometry process editor view model. Open builds it over a ProcessEditorModel
 * wrapping the fake host and logs PropertyChanged names in m_Changed. A second constructor takes
 * plain values and needs no host. The tests cover the geometry option command, which parses enum
 * names, a command whose CanExecute follows a host flag, values written through to host nodes, and
 * disposal that releases commands and values and silences host notifications.
 */
using System;
using System.Collections.Generic;
using NativeHost;
using PelroLin.Implementations.SaveAsGeometry;
using PelroLin.ViewModels.SaveAsGeometry;
using Xunit;

public class ProcessEditorTests
{
    private readonly HostModel m_Host = new HostModel();
    private readonly List<string> m_Changed = new List<string>();

    private ProcessEditorViewModel Open()
    {
        var viewModel = new ProcessEditorViewModel(new ProcessEditorModel(m_Host));
        viewModel.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        return viewModel;
    }

    [Fact]
    public void TheUserChoosesWhatIsSavedAndTheHostPicksTheLevel()
    {
        var editor = Open();
        // The host answers SelectLevel by setting Level to 7, which must reach editor.Level
        // through the notification.
        m_Host.On("SelectLevel", parameter => m_Host.Child("Level")["Value"] = 7);

        editor.EnumGeometryOptionCommand.Execute("Both");
        editor.IncrementLevels.Value = true;
        // CanExecute is read before the host flag CanExecuteSelectLevelCommand is set, so it is
        // false. The flag is set before Execute.
        bool couldPick = editor.SelectLevelCommand.CanExecute(null);
        m_Host["CanExecuteSelectLevelCommand"] = true;
        editor.SelectLevelCommand.Execute(null);

        Assert.Equal(ProcessEditorViewModel.Geometry.Both, m_Host["GeometryOption"]);
        Assert.Contains("GeometryOption", m_Changed);
        Assert.Equal(true, m_Host.Child("IncrementLevels")["Value"]);
        Assert.False(couldPick);
        Assert.Equal("SelectLevel", Assert.Single(m_Host.Invoked).Name);
        Assert.Equal(7, editor.Level.Value);
    }

    [Fact]
    public void AnUnknownGeometryNameLeavesTheOptionAsItWas()
    {
        var editor = Open();
        editor.EnumGeometryOptionCommand.Execute("Boundaries");

        // Profile is not a Geometry name, so the option keeps Boundaries from the earlier call.
        Assert.Throws<ArgumentException>(() => editor.EnumGeometryOptionCommand.Execute("Profile"));
        Assert.Equal(ProcessEditorViewModel.Geometry.Boundaries, editor.GeometryOption);
    }

    [Fact]
    public void TheValueConstructorCarriesEveryValueToTheViewModel()
    {
        // Each argument lands on the property asserted below: for example, 12 becomes
        // ProcessToolNumber, 100 becomes Level and 5 becomes LevelIncrement.
        var editor = new ProcessEditorViewModel(3, 1, true, 12, "Rough", ProcessEditorViewModel.Geometry.Solids, ProcessEditorViewModel.ContainmentLabel.Boundaries, true, 2, 100, true, false, true, 5);

        Assert.True(editor.ProcessEnable);
        Assert.Equal(12, editor.ProcessToolNumber);
        Assert.Equal("Rough", editor.ProcessDescription);
        Assert.Equal(ProcessEditorViewModel.Geometry.Solids, editor.GeometryOption);
        Assert.Equal(ProcessEditorViewModel.ContainmentLabel.Boundaries, editor.ContainmentLabelOption);
        Assert.True(editor.UseMachineNumber);
        Assert.Equal(2, editor.MachineNumber);
        Assert.Equal(100, editor.Level.Value);
        Assert.True(editor.DeletePreExistingGeometry.Value);
        Assert.False(editor.MakeLevelMainLevel.Value);
        Assert.True(editor.IncrementLevels.Value);
        Assert.Equal(5, editor.LevelIncrement.Value);
    }

    [Fact]
    public void DisposalReleasesCommandsAndValuesOnceAndStopsObserving()
    {
        var editor = Open();
        var browse = editor.SelectFileBrowseCommand;
        var levelChanges = new List<string>();
        editor.Level.PropertyChanged += (sender, e) => levelChanges.Add(e.PropertyName);

        editor.Dispose();
        // Clearing here means any change raised by the second Dispose or by later host edits would
        // show up in m_Changed.
        m_Changed.Clear();
        editor.Dispose();
        m_Host["ProcessEnable"] = true;
        m_Host.Child("Level")["Value"] = 1;

        Assert.Null(editor.SelectFileBrowseCommand);
        Assert.Null(editor.Level);
        // The command taken before disposal must report that it cannot run.
        Assert.False(browse.CanExecute(null));
        Assert.Empty(m_Changed);
        Assert.Empty(levelChanges);
    }
}
