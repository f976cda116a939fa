/*
 * Covers a single profile segment view model and the geometry tab that keeps a list of them in
 * step with the host's Segments child. Segment builds a host row whose Top child holds the given
 * value, so list contents can be identified by Top. The tab is expected to add, insert and remove
 * segment view models as the host list changes, and to dispose each removed or cleared one, which
 * makes its Top null. On its own disposal, the tab disposes its segments and stops following the
 * host.
 */
using System.Collections.Generic;
using System.Linq;
using Cnc.Tool.Applets.LatheCenterDesigner.Observable;
using NativeHost;
using PelroLin.ViewModels;
using PelroLin.ViewModels.LatheCenterDesigner;
using Xunit;

public unsafe class SegmentTests
{
    private static HostModel Segment(double top)
    {
        var segment = new HostModel();
        segment.Child("Top")["Value"] = top;
        return segment;
    }

    [Fact]
    public void TheUserAndTheHostEditOneProfileRow()
    {
        var host = new HostModel();
        var segment = new SegmentViewModel(Native.Wrap<IObservableModelProxy>(host));
        var heightChanges = new List<string>();
        segment.Height.PropertyChanged += (sender, e) => heightChanges.Add(e.PropertyName);

        segment.Top.Value = 4.0;
        // A host write to Height reaches the view model and raises Value on the Height object
        // exactly once.
        host.Child("Height")["Value"] = 2.5;
        // IsInvalid is a top-level host property, read back as a bool on the segment.
        host["IsInvalid"] = true;

        Assert.Equal(4.0, host.Child("Top")["Value"]);
        Assert.Equal(2.5, segment.Height.Value);
        Assert.Equal(new[] { "Value" }, heightChanges);
        Assert.True(segment.IsInvalid);
    }

    [Fact]
    public void TheSegmentListFollowsHostAddsAndRemovals()
    {
        var host = new HostModel();
        HostModel segments = host.Child("Segments");
        segments.Items.Add(Segment(1.0));
        var geometryTab = new GeometryTabViewModel(Native.Wrap<IGeometryTab>(host));

        // Changes after the tab exists: from [1.0] the list becomes [1.0, 3.0], then the insert at
        // index 1 gives [1.0, 2.0, 3.0].
        segments.Items.Add(Segment(3.0));
        segments.Items.Insert(1, Segment(2.0));
        SegmentViewModel removed = geometryTab.Segments[0];
        // Removing host index 0 leaves [2.0, 3.0], and the view model taken from index 0
        // beforehand is disposed.
        segments.Items.RemoveAt(0);
        Assert.Equal(new[] { 2.0, 3.0 }, geometryTab.Segments.Select(segment => segment.Top.Value));
        Assert.Null(removed.Top);

        // Copied before clearing, because the live list empties.
        List<SegmentViewModel> cleared = geometryTab.Segments.ToList();
        segments.Items.Clear();
        Assert.Empty(geometryTab.Segments);
        Assert.All(cleared, segment => Assert.Null(segment.Top));
    }

    [Fact]
    public void ClosingTheTabDisposesItsSegmentsAndStopsFollowing()
    {
        var host = new HostModel();
        host.Child("Segments").Items.Add(Segment(1.0));
        var geometryTab = new GeometryTabViewModel(Native.Wrap<IGeometryTab>(host));
        var segments = geometryTab.Segments;
        SegmentViewModel segment = segments[0];

        geometryTab.Dispose();
        // Added after disposal; the captured list still has its single entry, so the tab no longer
        // follows the host.
        host.Child("Segments").Items.Add(Segment(2.0));

        Assert.Null(geometryTab.Segments);
        Assert.Null(segment.Top);
        Assert.Single(segments);
    }
}
