/*
 * Drives the save-to-library manager view model over an in-memory HostModel, logging the manager's
 * PropertyChanged names in m_Changed. The tests cover choosing a lathe or mill type option by name
 * and binding an editable boolean to a host child value. They also cover host commands recorded in
 * Invoked. On the disposal path, neither the manager nor a released value object reacts to host
 * writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NativeHost;
using PelroLin.Interop;
using Xunit;

public unsafe class SaveToLibraryTests
{
    private readonly HostModel m_Host = new HostModel();
    private readonly List<string> m_Changed = new List<string>();

    private SaveToLibraryManagerViewModel Open()
    {
        var viewModel = new SaveToLibraryManagerViewModel(Native.Wrap<ISaveToLibraryManager>(m_Host));
        viewModel.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        return viewModel;
    }

    [Fact]
    public void TheUserChoosesWhatToSaveAndWhereThenSavesAndStartsAnew()
    {
        var manager = Open();
        // The host answers SelectLibraryBrowse by writing its top-level Library value, which the
        // manager is expected to report as a Library property change.
        m_Host.On("SelectLibraryBrowse", parameter => m_Host["Library"] = "tools.tooldb");

        manager.EnumLatheTypeOptionCommand.Execute("Holders");
        manager.SaveAsHolderAssemblies.Value = true;
        manager.SelectLibraryBrowseCommand.Execute(null);
        manager.OKNewCommand.Execute(null);

        Assert.Equal(SaveToLibraryManagerViewModel.LatheType.Holders, m_Host["LatheTypeOption"]);
        Assert.Equal(true, m_Host.Child("SaveAsHolderAssemblies")["Value"]);
        Assert.Equal(new[] { "SelectLibraryBrowse", "OKNew" }, m_Host.Invoked.Select(call => call.Name));
        // Order matters: the enum command raises LatheTypeOption first, then the host write made
        // during the browse command raises Library; the SaveAsHolderAssemblies edit and OKNew add
        // nothing.
        Assert.Equal(new[] { "LatheTypeOption", "Library" }, m_Changed);
    }

    [Fact]
    public void AnOptionCommandTakesOnlyTheNamesOfItsOwnMachine()
    {
        var manager = Open();
        manager.EnumMillTypeOptionCommand.Execute("AdaptiveItems");

        // Inserts is not a mill type name, so the mill command throws; both the view model and the
        // host must still hold AdaptiveItems, so a failed parse writes nothing.
        Assert.Throws<ArgumentException>(() => manager.EnumMillTypeOptionCommand.Execute("Inserts"));
        Assert.Equal(SaveToLibraryManagerViewModel.MillType.AdaptiveItems, manager.MillTypeOption);
        Assert.Equal(SaveToLibraryManagerViewModel.MillType.AdaptiveItems, m_Host["MillTypeOption"]);
    }

    [Fact]
    public void DisposalReleasesCommandsAndTheValueAndStopsObserving()
    {
        var manager = Open();
        var ok = manager.OKCommand;
        var saveAsAssemblies = manager.SaveAsHolderAssemblies;
        var valueChanges = new List<string>();
        // Subscribed before disposal to show that the released value object also stops following
        // its host child.
        saveAsAssemblies.PropertyChanged += (sender, e) => valueChanges.Add(e.PropertyName);

        manager.Dispose();
        m_Changed.Clear();
        manager.Dispose();
        m_Host["LatheTypeOption"] = "Inserts";
        // Writes to a manager-level option and to the value's child after disposal; neither may
        // raise anything.
        m_Host.Child("SaveAsHolderAssemblies")["Value"] = true;

        Assert.Null(manager.OKCommand);
        Assert.Null(manager.SaveAsHolderAssemblies);
        // The captured OK command outlives disposal but reports that it cannot execute.
        Assert.False(ok.CanExecute(null));
        Assert.Empty(m_Changed);
        Assert.Empty(valueChanges);
    }
}
