/*
 * Builds a reference collection over a host object's item list and checks three things: it mirrors
 * adds and removals in that list, each entry's view model raises its own host object's changes,
 * and after disposal neither happens.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using ManagedUI.Interop;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class CatalogItemReferencesTests
{
    [Fact]
    public void TheEntriesFollowTheHostListAndHearTheirOwnHostObject()
    {
        var host = new HostModel();
        host.Items.Add(new HostModel());
        // Wrap gives a pointer to the host's handle, and the cast only changes the pointer type,
        // so the collection reads this same host object.
        var references = new CatalogItemReferenceCollection((NativeStub51*)Native.Wrap<ICatalogItemReferenceCollection>(host));
        CatalogItemReferenceViewModel removed = references[0];
        var heard = new List<string>();
        removed.PropertyChanged += (sender, e) => heard.Add("removed " + e.PropertyName);
        var listChanges = 0;
        ((INotifyCollectionChanged)references).CollectionChanged += (sender, e) => listChanges++;

        host.Items.Add(new HostModel());
        CatalogItemReferenceViewModel kept = references[1];
        kept.PropertyChanged += (sender, e) => heard.Add("kept " + e.PropertyName);
        // Name changes on the first entry while it is still listed, so only its view model hears
        // it; after the removal, index 0 is the kept entry, which hears B.
        host.Items[0]["Name"] = "A";
        host.Items.RemoveAt(0);
        host.Items[0]["Name"] = "B";
        // Disposing twice must be allowed; afterwards the change to C and the new item reach
        // nothing, so the list changes counted are just the earlier add and removal.
        references.Dispose();
        references.Dispose();
        host.Items[0]["Name"] = "C";
        host.Items.Add(new HostModel());

        Assert.Equal(new[] { "removed Name", "kept Name" }, heard);
        Assert.Equal(2, listChanges);
        Assert.Same(kept, Assert.Single(references));
    }
}
