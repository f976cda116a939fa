/*
 * Checks the select-insert-definition dialog over a HostModel: a tree row the host adds after
 * construction appears expanded, the boundary preview toggle writes through to the host, and OK is
 * the only host call.
 */
using NativeHost;
using PelroLin.Interop;
using Xunit;

public unsafe class SelectInsertDefinitionTests
{
    [Fact]
    public void TheUserPicksFromTheTreeAndTogglesThePreview()
    {
        var host = new HostModel();
        var dialog = new SelectInsertDefinitionManagerViewModel(Native.Wrap<ISelectInsertDefinitionManager>(host));

        host.Child("ToolAssemblyTreeItemReferences").Items.Add(new HostModel());
        dialog.IsBoundaryVisible.Value = true;
        dialog.OKCommand.Execute(null);

        Assert.True(Assert.Single(dialog.ToolAssemblyTreeItemReferences).IsExpanded);
        Assert.Equal(true, host.Child("IsBoundaryVisible")["Value"]);
        Assert.Equal("OK", Assert.Single(host.Invoked).Name);
    }
}
