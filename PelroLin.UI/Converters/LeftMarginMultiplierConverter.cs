using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace PelroLin.UI.Converters;

/// <summary>
/// An IValueConverter that converts the value of a TreeViewItem instance to a Thickness value to be bound to the
/// Margin property of a different element, typically within the DataTemplate of the TreeViewItem. The conversion
/// determines the TreeViewItem instance's depth in its TreeView control, applies the <see cref="Length"/> property
/// value to that depth, and creates a Thickness instance that specifies that value as its left property setting.
/// </summary>
[ValueConversion(typeof(TreeViewItem), typeof(Thickness))]
public class LeftMarginMultiplierConverter : IValueConverter
{
    /// <summary>
    /// The length that is multiplied by the number of TreeViewItem ancestors to yield the Left property setting
    /// in the resulting Thickness value
    /// </summary>
    public double Length { get; set; }

    /// <summary>
    /// Converts the specified TreeViewItem instance's depth in is parent TreeView into a corresponding Thickness value
    /// having only a Left property value set
    /// </summary>
    /// <param name="value">The TreeViewItem instance whose depth in is parent TreeView is used in the conversion</param>
    /// <param name="targetType">Not used in this conversion</param>
    /// <param name="parameter">Not used in this conversion</param>
    /// <param name="cultureInfo">Not used in this conversion</param>
    /// <returns>
    /// A Thickness instance with a Left property value that corresponds to the value of the passed TreeViewItem
    /// instance's depth in its parent TreeView control.
    /// </returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
    {
        // Null or any non-TreeViewItem input yields UnsetValue, so the bound Margin keeps its
        // fallback or default.
        if (value is not TreeViewItem item)
        {
            return DependencyProperty.UnsetValue;
        }
        // Depth times Length gives the left indent, e.g. Length 16 at depth 2 gives a left margin
        // of 32; top, right and bottom stay 0.
        return new Thickness(Length * GetDepth(item), 0, 0, 0);
    }

    /// <summary>
    /// Not implemented; always throws an exception.
    /// </summary>
    /// <param name="value">Not used in this method</param>
    /// <param name="targetType">Not used in this method</param>
    /// <param name="parameter">Not used in this method</param>
    /// <param name="cultureInfo">Not used in this method</param>
    /// <returns>
    /// Not applicable; this method always throws an exception.
    /// </returns>
    /// <exception cref="NotSupportedException">Always throws a NotSupportedException</exception>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo cultureInfo)
    {
        throw new NotSupportedException("ConvertBack is not supported in this Converter.");
    }

    /// <summary>
    /// Returns the parent TreeViewItem that is an ancestor of a specified element
    /// </summary>
    /// <param name="item">The item in the tree hierarchy whose ancestor TreeViewItem is returned</param>
    /// <returns>
    /// The TreeViewItem instance that is the ancestor to the specified item element; returns null if the item has no
    /// TreeViewItem ancestor
    /// </returns>
    private static TreeViewItem GetSelectedTreeViewItemParent(DependencyObject item)
    {
        var parent = VisualTreeHelper.GetParent(item);
        // Walks up the visual tree past template parts and stops at the first TreeViewItem or the
        // owning TreeView, so items in nested trees never count items of an outer tree.
        while (parent is not null and not TreeViewItem and not TreeView)
        {
            parent = VisualTreeHelper.GetParent(parent);
        }
        // Stopping at a TreeView, or running out of parents, yields null, which marks a
        // first-level item.
        return parent as TreeViewItem;
    }

    /// <summary>
    /// Returns an integer that represents the number of TreeViewItem ancestors a specified
    /// item element has; first-level items have a value of 0
    /// </summary>
    /// <param name="item">The item in the tree hierarchy whose depth relative to its root TreeView is returned</param>
    /// <returns>
    /// An integer that represents the number of TreeViewItem ancestors a specified item element has.
    /// First-level items have a value of 0, second-level items have a value of 1, and so on.
    /// </returns>
    private int GetDepth(DependencyObject item)
    {
        // Each recursion adds one level per TreeViewItem ancestor; the return inside the body
        // means the loop never runs more than once.
        while (GetSelectedTreeViewItemParent(item) != null)
        {
            var treeViewParentItem = GetSelectedTreeViewItemParent(item);
            if (treeViewParentItem is not null)
            {
                return GetDepth(treeViewParentItem) + 1;
            }
        }
        // Reached only when there is no TreeViewItem ancestor, so first-level items have depth 0.
        return 0;
    }
}
