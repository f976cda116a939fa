/*
 * Drives the connection view model over a wrapped host. The connection name writes through, and
 * plane selection, type adds, edits and size resets become named host calls recorded in Invoked.
 * Each add popup keeps a name and an open flag, and an add or a cancel clears both. Editing a row
 * makes the next add an EditConnectionType call carrying the row's index and the new name. The
 * type and size lists mirror host children until the connection is disposed.
 */
using System.Collections.Generic;
using Cnc.Tool.Applets.Observable;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class ConnectionTests
{
    private readonly HostModel m_Host = new HostModel();

    private ConnectionViewModel Open() => new ConnectionViewModel(Native.Wrap<IConnection>(m_Host));

    [Fact]
    public void TheUserNamesTheConnectionPicksItsPlaneAndAddsATypeByName()
    {
        // The host's handler appends a type with the given name, so the view model's list grows
        // only through the host.
        m_Host.On("AddConnectionType", name => m_Host.Child("ConnectionTypes").Items.Add(new HostModel { ["Value"] = name }));
        var connection = Open();

        connection.ConnectionName.Value = "Spindle";
        connection.ConnectionPlaneSelectFaceCommand.Execute(null);
        connection.IsAddConnectionTypePopupOpen = true;
        connection.AddConnectionTypeName = "BT40";
        // Adding closes the popup and clears the typed name, as the last two assertions expect.
        connection.AddConnectionTypeCommand.Execute(null);
        connection.ResetConnectionSizesCommand.Execute(null);

        Assert.Equal("Spindle", m_Host.Child("ConnectionName")["Value"]);
        Assert.Equal(new (string, object)[] { ("ConnectionPlaneSelectFace", null), ("AddConnectionType", "BT40"), ("ResetConnectionSizes", null) }, m_Host.Invoked);
        Assert.Single(connection.ConnectionTypes);
        Assert.False(connection.IsAddConnectionTypePopupOpen);
        Assert.Equal(string.Empty, connection.AddConnectionTypeName);
    }

    [Fact]
    public void TheAddCommandIsDisabledOnlyByAnEmptyName()
    {
        var connection = Open();

        // CanExecute depends only on the name being non-empty, and cancelling clears the name, so
        // the command is disabled again.
        connection.AddConnectionSizeName = "";
        Assert.False(connection.AddConnectionSizeCommand.CanExecute(null));
        connection.AddConnectionSizeName = "40";
        Assert.True(connection.AddConnectionSizeCommand.CanExecute(null));
        connection.CancelAddConnectionSizeCommand.Execute(null);
        Assert.False(connection.AddConnectionSizeCommand.CanExecute(null));
    }

    [Fact]
    public void AnEditedRowIsRenamedAndACancelledEditLeavesTheNextAddAnAdd()
    {
        m_Host.Child("ConnectionTypes").Items.Add(new HostModel());
        m_Host.Child("ConnectionTypes").Items.Add(new HostModel());
        var connection = Open();

        // Editing row 1 opens the popup and remembers the row, so the next add is sent as
        // EditConnectionType with (1, "HSK63"); that add forgets the row, and CAT40 goes as a
        // plain add.
        connection.EditConnectionTypeCommand.Execute(connection.ConnectionTypes[1]);
        Assert.True(connection.IsAddConnectionTypePopupOpen);
        connection.AddConnectionTypeName = "HSK63";
        connection.AddConnectionTypeCommand.Execute(null);
        connection.AddConnectionTypeName = "CAT40";
        connection.AddConnectionTypeCommand.Execute(null);
        // A cancel after an edit must also forget the row, so ISO30 goes as a plain add rather
        // than an edit of row 0.
        connection.EditConnectionTypeCommand.Execute(connection.ConnectionTypes[0]);
        connection.CancelAddConnectionTypeCommand.Execute(null);
        connection.AddConnectionTypeName = "ISO30";
        connection.AddConnectionTypeCommand.Execute(null);

        Assert.Equal(new (string, object)[] { ("EditConnectionType", (1, "HSK63")), ("AddConnectionType", "CAT40"), ("AddConnectionType", "ISO30") }, m_Host.Invoked);
    }

    [Fact]
    public void TheListsFollowTheHostUntilTheConnectionIsClosed()
    {
        HostModel sizes = m_Host.Child("ConnectionSizes");
        sizes.Items.Add(new HostModel());
        var connection = Open();
        var list = connection.ConnectionSizes;
        var changed = new List<string>();
        // The handler is on the first size's view model; once the host removes that entry, its
        // later Value change must not be heard.
        list[0].PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

        sizes.Items.Add(new HostModel());
        HostModel removed = sizes.Items[0];
        sizes.Items.RemoveAt(0);
        removed["Value"] = "40";
        connection.Dispose();
        sizes.Items.Add(new HostModel());

        // After disposal the connection returns null for its lists, while the list taken earlier
        // keeps its one remaining entry and ignores the later host add.
        Assert.Empty(changed);
        Assert.Null(connection.ConnectionSizes);
        Assert.Single(list);
    }
}
