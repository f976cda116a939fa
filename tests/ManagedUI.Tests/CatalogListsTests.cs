/*
 * Runs the catalog list view models against a scripted host that records each invoked command,
 * with its parameter, in Invoked in call order. The manufacturer list forwards its commands to the
 * host by name. The tool-material list mirrors the host's Items child until it is disposed. The
 * grade list leaves adding and cancelling to the host and drops the view model of a cancelled
 * entry.
 */
using System.Collections.Generic;
using Cnc.Tool.Applets.Observable;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class CatalogListsTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts with an empty host.
    /// </summary>
    private readonly HostModel m_Host = new HostModel();

    /// <summary>The host's part: an add puts a pending entry of that name in the list, a cancel takes it out.</summary>
    private void HostAddsByName()
    {
        // A null or empty name adds nothing, and cancelling removes the last entry, the one the
        // add just appended.
        HostModel entries = m_Host.Child("Items");
        m_Host.On("AddItem", name => { if (!string.IsNullOrEmpty((string)name)) entries.Items.Add(new HostModel { ["Name"] = name }); });
        m_Host.On("CancelAddItem", parameter => entries.Items.RemoveAt(entries.Items.Count - 1));
    }

    [Fact]
    public void TheManufacturersAreEditedAndRestoredByTheHost()
    {
        var manufacturers = new CatalogManufacturerListViewModel(Native.Wrap<ICatalogManufacturerList>(m_Host));
        // A bare object stands for the row, so the assertion can check that the host receives that
        // very instance.
        var entry = new object();

        manufacturers.AddItemCommand.Execute("Acme");
        manufacturers.EditItemCommand.Execute(entry);
        manufacturers.DeleteItemCommand.Execute(entry);
        manufacturers.RestoreDefaultsCommand.Execute(null);

        Assert.Equal(new (string, object)[] { ("AddItem", "Acme"), ("EditItem", entry), ("DeleteItem", entry), ("RestoreDefaults", null) }, m_Host.Invoked);
    }

    [Fact]
    public void TheToolMaterialsListTheHostEntries()
    {
        // One entry exists before construction and one is added after it, so a count of two covers
        // both the initial read and the following of host changes.
        m_Host.Child("Items").Items.Add(new HostModel());
        var materials = new CatalogToolMaterialListViewModel(Native.Wrap<ICatalogItemList>(m_Host));

        m_Host.Child("Items").Items.Add(new HostModel());

        Assert.Equal(2, materials.Items.Count);
        materials.Dispose();
        // Disposal sets Items to null rather than emptying it.
        Assert.Null(materials.Items);
    }

    [Fact]
    public void AnAddWithNoNameIsLeftToTheHostAndAnAddThenCancelLeavesTheListAsItWas()
    {
        HostAddsByName();
        var grades = new CatalogGradeListViewModel(Native.Wrap<IEditableCatalogItemList>(m_Host));

        Assert.True(grades.AddItemCommand.CanExecute(null));
        // With no name the command still runs and reaches the host, which adds nothing, so the
        // view model must not add an entry itself.
        grades.AddItemCommand.Execute(null);
        Assert.Equal(("AddItem", (object)null), Assert.Single(m_Host.Invoked));
        Assert.Empty(grades.Items);

        grades.AddItemCommand.Execute("P25");
        CatalogItemReferenceViewModel pending = Assert.Single(grades.Items);
        HostModel pendingHost = m_Host.Child("Items").Items[0];
        var heard = new List<string>();
        pending.PropertyChanged += (sender, e) => heard.Add(e.PropertyName);
        // After the cancel, the pending view model leaves the list and stops listening to its host
        // object, so the later rename to P30 raises nothing.
        grades.CancelAddItemCommand.Execute(null);
        pendingHost["Name"] = "P30";

        Assert.Empty(grades.Items);
        Assert.Empty(heard);
    }

    [Fact]
    public void AHostSideChangeOfTheListReachesItsEntries()
    {
        HostModel entries = m_Host.Child("Items");
        entries.Items.Add(new HostModel());
        var grades = new CatalogGradeListViewModel(Native.Wrap<IEditableCatalogItemList>(m_Host));
        var heard = new List<string>();
        grades.Items[0].PropertyChanged += (sender, e) => heard.Add(e.PropertyName);

        entries.Items[0]["Name"] = "K10";
        // The insert at index 0 moves the watched entry to index 1; its handler hears only the
        // earlier Name change, and the list counts two entries.
        entries.Items.Insert(0, new HostModel());

        Assert.Equal(new[] { "Name" }, heard);
        Assert.Equal(2, grades.Items.Count);
    }
}
