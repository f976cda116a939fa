/*
 * Tests the tool designer manager's type choice, assembly tree and three-tab wizard over a
 * HostModel. AddTreeItem appends an empty host row and returns it, so calls can be nested through
 * each row's Children list to build a deep tree. Tree rows are expected to appear expanded, and
 * the wizard index stays within 0 to 2. A boundary validation error on a row at any depth caps the
 * wizard at tab 1 until the error text is emptied.
 */
using System;
using NativeHost;
using PelroLin.ViewModels;
using Xunit;

public unsafe class ToolDesignerManagerTests
{
    private readonly HostModel m_Host = new HostModel();

    private ToolDesignerManagerViewModel Open()
    {
        return new ToolDesignerManagerViewModel(Native.Wrap<IToolDesignerManager>(m_Host));
    }

    private HostModel AddTreeItem(HostModel list)
    {
        var item = new HostModel();
        list.Items.Add(item);
        return item;
    }

    [Fact]
    public void TheUserChoosesATypeBuildsTheTreeAndStepsThroughTheWizard()
    {
        var manager = Open();
        HostModel tree = m_Host.Child("ToolAssemblyTreeItemReferences");
        // The host answers NewInsert by adding a tree row, which the manager is expected to pick
        // up.
        m_Host.On("NewInsert", parameter => AddTreeItem(tree));

        manager.EnumDefineToolAsCommand.Execute("Parting");
        manager.WizardNextCommand.Execute(null);
        manager.NewInsertCommand.Execute(null);
        manager.ToolNumber.Value = 12;

        Assert.Equal(ToolDesignerManagerViewModel.ToolType.Parting, manager.DefineToolAs);
        Assert.Equal(1, manager.SelectedWizardTabIndex);
        Assert.True(Assert.Single(manager.ToolAssemblyTreeItemReferences).IsExpanded);
        Assert.Equal(12, m_Host.Child("ToolNumber")["Value"]);
        // Type names must match exactly; lower-case parting throws.
        Assert.Throws<ArgumentException>(() => manager.EnumDefineToolAsCommand.Execute("parting"));
    }

    [Fact]
    public void ABoundaryErrorAtAnyDepthHoldsTheWizardOnTheAssemblyTab()
    {
        // Three nested levels, all created before Open: a top row, its child, and the grandchild
        // returned here.
        HostModel grandchild = AddTreeItem(AddTreeItem(AddTreeItem(m_Host.Child("ToolAssemblyTreeItemReferences")).Child("Children")).Child("Children"));
        var manager = Open();
        // Set directly to tab 1, so Next would otherwise move to tab 2.
        manager.SelectedWizardTabIndex = 1;

        grandchild["BoundaryValidationError"] = "Insert crosses the holder";
        bool blocked = !manager.WizardNextCommand.CanExecute(null);
        int? limit = manager.MaxWizardTabIndex;
        // Clearing the error to an empty string lifts the cap: MaxWizardTabIndex returns to null
        // and Next is enabled again.
        grandchild["BoundaryValidationError"] = "";

        Assert.True(blocked);
        Assert.Equal(1, limit);
        Assert.True(manager.WizardNextCommand.CanExecute(null));
        Assert.Null(manager.MaxWizardTabIndex);
    }

    [Fact]
    public void TheWizardStopsAtItsFirstAndLastTab()
    {
        var manager = Open();

        Assert.False(manager.WizardBackCommand.CanExecute(null));
        manager.WizardNextCommand.Execute(null);
        manager.WizardNextCommand.Execute(null);
        // The third Next, issued from tab 2, is expected to leave the index at 2.
        manager.WizardNextCommand.Execute(null);

        Assert.Equal(2, manager.SelectedWizardTabIndex);
        Assert.False(manager.WizardNextCommand.CanExecute(null));
        Assert.True(manager.WizardBackCommand.CanExecute(null));
    }
}
