/*
 * Drives the holder designer manager over a wrapped host. The assembly name writes through, and
 * component commands are forwarded to the host by name. A tree item the host adds appears as an
 * expanded view model. Disposal, even twice, leaves each item's Children and the tree list null
 * and stops following the host.
 */
using System.Collections.Generic;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class HolderDesignerManagerTests
{
    private readonly HostModel m_Host = new HostModel();

    private HolderDesignerManagerViewModel Open()
    {
        return new HolderDesignerManagerViewModel(Native.Wrap<IHolderDesignerManager>(m_Host));
    }

    [Fact]
    public void TheUserEditsTheStackAndTheHostsNewComponentOpensExpanded()
    {
        var manager = Open();
        HostModel tree = m_Host.Child("ToolAssemblyTreeItemReferences");
        // The host inserts the new component itself; the view model only forwards the command and
        // picks up the insert from the tree child.
        m_Host.On("AddComponentAbove", parameter => tree.Items.Insert(0, new HostModel()));

        manager.AssemblyName.Value = "Turret stack";
        manager.AddComponentAboveCommand.Execute(null);
        manager.MoveDownCommand.Execute(null);

        Assert.Equal("Turret stack", m_Host.Child("AssemblyName")["Value"]);
        Assert.Equal(new[] { "AddComponentAbove", "MoveDown" }, m_Host.Invoked.ConvertAll(call => call.Name));
        // The one tree item, inserted by the host's handler, is expected to be expanded on
        // arrival.
        Assert.True(Assert.Single(manager.ToolAssemblyTreeItemReferences).IsExpanded);
    }

    [Fact]
    public void TheHostsRemovalAndDisposalReleaseTheItemsAndStopTheTree()
    {
        HostModel tree = m_Host.Child("ToolAssemblyTreeItemReferences");
        tree.Items.Add(new HostModel());
        tree.Items.Add(new HostModel());
        var manager = Open();
        var removed = manager.ToolAssemblyTreeItemReferences[0];
        var kept = manager.ToolAssemblyTreeItemReferences[1];
        var changed = new List<string>();
        kept.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

        tree.Items.RemoveAt(0);
        manager.Dispose();
        manager.Dispose();
        // Both host changes come after disposal, so the kept item hears nothing and the tree list
        // stays null.
        tree.Items[0]["BoundaryValidationError"] = "Overlap";
        tree.Items.Add(new HostModel());

        Assert.Null(removed.Children);
        Assert.Null(kept.Children);
        Assert.Null(manager.ToolAssemblyTreeItemReferences);
        Assert.Empty(changed);
    }
}
