// Stand-in for Actipro's VisualTreeHelperExtended (shared WPF library, not to be had here): only
// GetAncestor<T>, the nearest visual ancestor of a type, which AssemblyTreeItemPanel calls.
using System.Windows;
using System.Windows.Media;

namespace ActiproSoftware.Windows.Media
{
    public static class VisualTreeHelperExtended
    {
        public static T GetAncestor<T>(DependencyObject obj) where T : DependencyObject
        {
            for (var parent = VisualTreeHelper.GetParent(obj); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is T ancestor)
                {
                    return ancestor;
                }
            }
            return null;
        }
    }
}
