/*
 * Tests the tool item record view model, which follows the host's result messages, image files and
 * nested Assembly record. AddMessage appends a host row holding a Message value. Status is
 * expected to be the first message, or an empty string when there is none. Each popup flag depends
 * only on whether its own record has messages or images. A change inside the Assembly child raises
 * Assembly on the record. Disposal releases the messages once, clears Assembly, and stops all host
 * observation, including through a collection the caller still holds.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using ManagedUI.Interop;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class ToolItemRecordTests
{
    private readonly HostModel m_Host = new HostModel();
    private readonly List<string> m_Changed = new List<string>();

    private ToolItemRecordViewModel Open()
    {
        var record = new ToolItemRecordViewModel(Native.Wrap<IToolItemRecord>(m_Host));
        record.PropertyChanged += (sender, e) => m_Changed.Add(e.PropertyName);
        return record;
    }

    private static void AddMessage(HostModel list, string text)
    {
        var message = new HostModel();
        message["Message"] = text;
        list.Items.Add(message);
    }

    [Fact]
    public void TheHostsMessagesImagesAndAssemblyReachTheRecord()
    {
        byte[] image = { 1, 2 };
        // ImageFiles is a top-level host value holding byte arrays; FirstImage must return that
        // same first array instance.
        m_Host["ImageFiles"] = new List<byte[]> { image };
        HostModel messages = m_Host.Child("ResultMessages");
        AddMessage(messages, "Holder not found");
        var record = Open();

        AddMessage(messages, "Insert replaced");
        // Editing the first host message changes Status without raising a property change on the
        // record, as m_Changed shows.
        messages.Items[0]["Message"] = "Holder renamed";
        // A change inside the Assembly child surfaces as an Assembly change on the record.
        m_Host.Child("Assembly")["State"] = "Warning";

        Assert.Equal(2, record.ResultMessages.Count);
        Assert.Equal("Holder renamed", record.Status);
        Assert.True(record.ShowMessagePopup);
        Assert.True(record.ShowImagePopup);
        Assert.Same(image, record.FirstImage);
        Assert.Equal(new[] { "Assembly" }, m_Changed);
    }

    [Fact]
    public void StatusIsTheFirstMessageOrEmpty()
    {
        HostModel messages = m_Host.Child("ResultMessages");
        var record = Open();
        // No messages yet, so Status falls back to an empty string.
        Assert.Equal("", record.Status);

        AddMessage(messages, "First");
        AddMessage(messages, "Second");
        AddMessage(messages, "Third");
        // With First removed, Second is at index 0 and becomes the Status.
        messages.Items.RemoveAt(0);
        Assert.Equal("Second", record.Status);

        messages.Items.Clear();
        Assert.Equal("", record.Status);
    }

    [Fact]
    public void EachPopupShowsOnlyWhatItsRecordHas()
    {
        var record = Open();
        // The message goes into the nested assembly's own list, so only that record's message
        // popup turns on.
        AddMessage(m_Host.Child("Assembly").Child("ResultMessages"), "Connection missing");

        Assert.False(record.ShowMessagePopup);
        Assert.False(record.ShowImagePopup);
        // FirstImage is expected to be empty, not null, when the host has no images.
        Assert.Empty(record.FirstImage);
        Assert.True(record.Assembly.ShowMessagePopup);
        Assert.False(record.Assembly.ShowImagePopup);
    }

    [Fact]
    public void DisposalReleasesTheMessagesOnceAndStopsFollowingTheHost()
    {
        HostModel messages = m_Host.Child("ResultMessages");
        AddMessage(messages, "First");
        var record = Open();
        ResultMessageCollection collection = record.ResultMessages;
        var messageChanges = new List<string>();
        collection[0].PropertyChanged += (sender, e) => messageChanges.Add(e.PropertyName);
        int collectionChanges = 0;
        ((INotifyCollectionChanged)collection).CollectionChanged += (sender, e) => collectionChanges++;

        record.Dispose();
        // Disposal raises ResultMessages once.
        Assert.Equal(new[] { "ResultMessages" }, m_Changed);
        m_Changed.Clear();
        record.Dispose();
        // Disposing the held collection as well must be harmless.
        collection.Dispose();
        messages.Items[0]["Message"] = "Changed";
        AddMessage(messages, "Late");
        m_Host.Child("Assembly")["State"] = "Failure";

        Assert.Null(record.ResultMessages);
        Assert.Null(record.Assembly);
        // The held collection keeps its one row and raises no events, so late host edits never
        // reach it.
        Assert.Single(collection);
        Assert.Equal(0, collectionChanges);
        Assert.Empty(messageChanges);
        Assert.Empty(m_Changed);
    }
}
