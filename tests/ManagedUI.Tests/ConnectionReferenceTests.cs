/*
 * Checks that a connection reference view model raises Connection when the host's value changes,
 * allows Dispose twice, and raises nothing for host changes after disposal.
 */
using System.Collections.Generic;
using NativeHost;
using PelroLin.Implementations;
using PelroLin.ViewModels;
using Xunit;

public class ConnectionReferenceTests
{
    [Fact]
    public void TheViewModelFollowsTheHostUntilItIsDisposed()
    {
        var host = new HostModel();
        var reference = new ConnectionReferenceViewModel(new ConnectionReferenceModel(host));
        var changed = new List<string>();
        reference.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

        host["Connection"] = "HSK-63A";
        reference.Dispose();
        reference.Dispose();
        host["Connection"] = "CAT40";

        Assert.Equal(new[] { "Connection" }, changed);
    }
}
