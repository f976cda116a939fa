using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ActiproSoftware.Windows.Media;

namespace PelroLin.UI.Controls;

#nullable disable
/// <summary>
/// Represents an item panel within a PelroLin <see cref="AssemblyView"/>.
/// </summary>
public class AssemblyTreeItemPanel : ContentControl
{
    /// <summary>
    /// Defaults to false; templates can use it to style connection items differently from other
    /// items.
    /// </summary>
    public static readonly DependencyProperty IsConnectionProperty =
        DependencyProperty.Register(nameof(IsConnection), typeof(bool), typeof(AssemblyTreeItemPanel),
            new FrameworkPropertyMetadata(false)
        );

    static AssemblyTreeItemPanel()
    {
        // Points WPF at the AssemblyTreeItemPanel style in the theme resources; without it the
        // control would fall back to the ContentControl style.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(AssemblyTreeItemPanel),
            new FrameworkPropertyMetadata(typeof(AssemblyTreeItemPanel)));
    }

    public bool IsConnection
    {
        get => (bool)GetValue(IsConnectionProperty);
        set => SetValue(IsConnectionProperty, value);
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        // Set up the TreeView item control's context menu in terms of this panel control's context menu
        var treeViewItem = VisualTreeHelperExtended.GetAncestor<TreeViewItem>(this);
        if (treeViewItem is not null)
        {
            // The OneWay binding keeps the TreeViewItem's menu in step with this panel's
            // ContextMenu, so right-clicking anywhere on the item row shows the same menu.
            BindingOperations.SetBinding(treeViewItem, ContextMenuProperty, new Binding("ContextMenu")
            {
                Mode = BindingMode.OneWay,
                Source = this,
            });
        }
    }
}
