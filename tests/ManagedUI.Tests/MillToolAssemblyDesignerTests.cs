/*
 * Tests the mill tool assembly designer manager view model. Its commands go to the fake host, and
 * its tree of item references mirrors the host's MillToolAssemblyTreeItemReferences list and each
 * item's Children. Its details pane follows host values. Top-level items the host adds after Open
 * start expanded, while items present at Open and nested children do not. Removed items are
 * disposed along with their children. Disposing the designer releases the tree and its values but
 * leaves the details pane live until the pane is disposed itself.
 */
using System.Collections.Generic;
using NativeHost;
using PelroLin.Interop;
using Xunit;

public unsafe class MillToolAssemblyDesignerTests
{
    private readonly HostModel m_Host = new HostModel();
    private readonly List<string> m_Changed = new List<string>();

    private HostModel Tree => m_Host.Child("MillToolAssemblyTreeItemReferences");

    private MillToolAssemblyDesignerManagerViewModel Open()
    {
        return new MillToolAssemblyDesignerManagerViewModel(Native.Wrap<IMillToolAssemblyDesignerManager>(m_Host));
    }

    [Fact]
    public void TheUserBuildsTheStackAndThePaneShowsTheSelection()
    {
        var designer = Open();
        // The host answers NewComponent by adding a tree item, so the view model learns of it
        // through the list notification.
        m_Host.On("NewComponent", parameter => Tree.Items.Add(new HostModel()));

        designer.AssemblyName.Value = "Face mill stack";
        designer.NewComponentCommand.Execute(null);
        designer.ImportFromLibraryAboveCommand.Execute(null);
        designer.OKCommand.Execute(null);
        m_Host.Child("MillDetailsPaneParameters").Child("OverallLength")["Value"] = 120.5;
        m_Host.Child("MillDetailsPaneParameters").Child("CatalogId")["Value"] = "FM-63";

        Assert.Equal("Face mill stack", m_Host.Child("AssemblyName")["Value"]);
        // Each command is forwarded by name, in the order executed.
        Assert.Equal(new[] { "NewComponent", "ImportFromLibraryAbove", "OK" }, m_Host.Invoked.ConvertAll(call => call.Name));
        Assert.True(Assert.Single(designer.MillToolAssemblyTreeItemReferences).IsExpanded);
        Assert.Equal(120.5, designer.MillDetailsPaneParameters.OverallLength.Value);
        Assert.Equal("FM-63", designer.MillDetailsPaneParameters.CatalogId.Value);
    }

    [Fact]
    public void OnlyItemsTheHostAddsOpenExpanded()
    {
        Tree.Items.Add(new HostModel());
        var designer = Open();

        // Inserting at 0 shifts the item present at Open to index 1, and only the inserted item
        // starts expanded.
        Tree.Items.Insert(0, new HostModel());
        // A child added later under an existing item stays collapsed.
        Tree.Items[1].Child("Children").Items.Add(new HostModel());

        Assert.True(designer.MillToolAssemblyTreeItemReferences[0].IsExpanded);
        Assert.False(designer.MillToolAssemblyTreeItemReferences[1].IsExpanded);
        Assert.False(Assert.Single(designer.MillToolAssemblyTreeItemReferences[1].Children).IsExpanded);
    }

    [Fact]
    public void ItemsTheHostRemovesAreDisposedWithTheirChildren()
    {
        Tree.Items.Add(new HostModel());
        Tree.Items[0].Child("Children").Items.Add(new HostModel());
        var designer = Open();
        var removed = designer.MillToolAssemblyTreeItemReferences[0];
        var child = removed.Children[0];
        removed.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        child.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);

        HostModel host = Tree.Items[0];
        Tree.Items.RemoveAt(0);
        // These flags are set on the host after the removal, to check that the removed view models
        // no longer listen. Each raises Children exactly once, when disposal clears it, and
        // nothing for HasErrors.
        host["HasErrors"] = true;
        host.Child("Children").Items[0]["HasErrors"] = true;

        Assert.Empty(designer.MillToolAssemblyTreeItemReferences);
        Assert.Null(removed.Children);
        Assert.Null(child.Children);
        Assert.Equal(new[] { "Children", "Children" }, m_Changed);
    }

    [Fact]
    public void ClosingTheDesignerLeavesTheDetailsPaneAlone()
    {
        Tree.Items.Add(new HostModel());
        var designer = Open();
        var item = designer.MillToolAssemblyTreeItemReferences[0];
        var pane = designer.MillDetailsPaneParameters;
        pane.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);

        designer.Dispose();
        m_Host.Child("MillDetailsPaneParameters").Child("Grade")["Value"] = "IC928";
        m_Host.Child("MillDetailsPaneParameters")["HasErrors"] = true;

        Assert.Null(designer.MillToolAssemblyTreeItemReferences);
        Assert.Null(designer.AssemblyName);
        Assert.Null(item.Children);
        // The pane is still the same object after the designer is disposed and keeps following
        // Grade and HasErrors until it is disposed on its own.
        Assert.Same(pane, designer.MillDetailsPaneParameters);
        Assert.Equal("IC928", pane.Grade.Value);
        Assert.True(pane.HasErrors);
        Assert.Equal(new[] { "HasErrors" }, m_Changed);
        pane.Dispose();
        Assert.Null(pane.Grade);
    }
}
