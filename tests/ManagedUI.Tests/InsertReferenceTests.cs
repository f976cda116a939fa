/*
 * Tests that an insert reference view model follows a fake host: its Name and its list of
 * definition view models track host-side inserts and removals, and disposal cuts the link. Each
 * test fills the shared HostModel before calling Open, which wraps that host as an
 * IInsertReference and builds the view model. State present at construction is read directly.
 * Later host edits must reach the view model through change notifications.
 */
using System.Collections.Generic;
using System.Linq;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class InsertReferenceTests
{
    private readonly HostModel m_Host = new HostModel();

    /// <summary>
    /// Builds a bare host node whose Name child carries the given Value, the shape each entry of
    /// the Definitions list takes.
    /// </summary>
    private HostModel Definition(string name)
    {
        var definition = new HostModel();
        definition.Child("Name")["Value"] = name;
        return definition;
    }

    private InsertReferenceViewModel Open()
    {
        return new InsertReferenceViewModel(Native.Wrap<IInsertReference>(m_Host));
    }

    [Fact]
    public void TheTreeShowsTheInsertAndFollowsItsDefinitions()
    {
        m_Host.Child("Name")["Value"] = "CNMG 432";
        m_Host.Child("Definitions").Items.Add(Definition("Right"));
        m_Host.Child("Definitions").Items.Add(Definition("Left"));
        var insert = Open();
        var changed = new List<string>();
        insert.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
        // The first definition is kept so that, after the host removes it, the test can check it
        // was disposed and its Name became null.
        InsertDefinitionReferenceViewModel right = insert.Definitions[0];

        insert.IsExpanded = true;
        insert.Definitions[1].IsExpanded = true;
        // Inserting at 1 and then removing index 0 turns Right, Left into Right, Neutral, Left and
        // then Neutral, Left. The expanded Left item must be kept rather than rebuilt, so its
        // IsExpanded survives at its new index 1.
        m_Host.Child("Definitions").Items.Insert(1, Definition("Neutral"));
        m_Host.Child("Definitions").Items.RemoveAt(0);

        Assert.Equal("CNMG 432", insert.Name.Value);
        Assert.Equal(new[] { "Neutral", "Left" }, insert.Definitions.Select(definition => definition.Name.Value));
        Assert.True(insert.Definitions[1].IsExpanded);
        Assert.Null(right.Name);
        // Only the insert's own IsExpanded is raised; the host list edits raise no property change
        // on the insert.
        Assert.Equal(new[] { "IsExpanded" }, changed);
    }

    [Fact]
    public void ClosingDisposesTheDefinitionsAndStopsFollowingTheHost()
    {
        m_Host.Child("Definitions").Items.Add(Definition("Right"));
        var insert = Open();
        var definitions = insert.Definitions;
        InsertDefinitionReferenceViewModel right = definitions[0];
        int collectionChanges = 0;
        ((System.Collections.Specialized.INotifyCollectionChanged)definitions).CollectionChanged += (sender, e) => collectionChanges++;

        // A second Dispose must be harmless.
        insert.Dispose();
        insert.Dispose();
        // Host edits after disposal must reach neither the old collection, which keeps its one
        // item and raises no CollectionChanged, nor Name.
        m_Host.Child("Definitions").Items.Add(Definition("Left"));
        m_Host.Child("Name")["Value"] = "late";

        Assert.Null(insert.Definitions);
        Assert.Null(insert.Name);
        Assert.Null(right.Name);
        Assert.Single(definitions);
        Assert.Equal(0, collectionChanges);
    }
}
