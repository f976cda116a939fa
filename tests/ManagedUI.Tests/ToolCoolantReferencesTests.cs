/*
 * Tests the coolant collection view model, which builds one ToolCoolantReferenceViewModel row per
 * host item and follows host inserts and removals. Open casts the wrapped collection pointer to
 * NativeStub79* for the constructor. Each row carries coolant states and the Before, With and
 * After positions. A removed row loses its states, and so does every remaining row when the
 * collection is disposed.
 */
using System.Collections.Generic;
using System.Linq;
using ManagedUI.Interop;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class ToolCoolantReferencesTests
{
    private static CoolantViewModel Open(HostModel host)
    {
        return new CoolantViewModel((NativeStub79*)Native.Wrap<IToolCoolantReferenceCollection>(host));
    }

    [Fact]
    public void EachHostCoolantIsARowWithItsStatesAndTheThreePositions()
    {
        var host = new HostModel();
        host.Items.Add(new HostModel());
        host.Items.Add(new HostModel());

        CoolantViewModel coolants = Open(host);

        Assert.Equal(2, coolants.Count);
        Assert.All(coolants, row => Assert.NotNull(row.CoolantStates));
        Assert.Equal(new[] { ToolCoolantReferenceViewModel.Position.Before, ToolCoolantReferenceViewModel.Position.With, ToolCoolantReferenceViewModel.Position.After }, coolants[0].Positions);
    }

    [Fact]
    public void TheRowsFollowTheHostAndEachIsDisposedOnce()
    {
        var host = new HostModel();
        host.Items.Add(new HostModel());
        CoolantViewModel coolants = Open(host);
        ToolCoolantReferenceViewModel first = coolants[0];
        var released = new List<string>();
        first.PropertyChanged += (sender, e) => released.Add(e.PropertyName);

        // Inserting at index 0 shifts the existing row to index 1 as the same object, so rows are
        // moved rather than rebuilt.
        host.Items.Insert(0, new HostModel());
        Assert.Same(first, coolants[1]);
        // Removing index 1 removes first, whose disposal raises CoolantStates once.
        host.Items.RemoveAt(1);
        host.Items[0]["Flow"] = 2.0;
        ToolCoolantReferenceViewModel other = coolants.Single();
        coolants.Dispose();
        // Added after disposal; the collection still holds one row, so it stopped following the
        // host.
        host.Items.Add(new HostModel());

        Assert.Equal(new[] { "CoolantStates" }, released);
        Assert.Null(first.CoolantStates);
        Assert.Null(other.CoolantStates);
        Assert.Single(coolants);
    }
}
