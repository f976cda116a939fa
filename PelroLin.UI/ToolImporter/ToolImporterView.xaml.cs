/*
 * Hosts the tool import list and adjusts its layout. On each arrange pass a correction column is
 * sized to match the list's vertical scrollbar, and the date column is hidden at construction.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace PelroLin.UI.ToolImporter
{
  /// <summary>
  /// Interaction logic for ToolImporterView.xaml
  /// </summary>
  public partial class ToolImporterView : UserControl
  {  
    public ToolImporterView()
    {
      InitializeComponent();

      HideDateColumn();
    }

    protected override Size ArrangeOverride(Size arrangeBounds)
    {
      Size size = base.ArrangeOverride(arrangeBounds);

      var scrollViewer = this.GetAllChildren(ToolList).OfType<ScrollViewer>().FirstOrDefault();
      if (scrollViewer?.Template?.FindName("PART_VerticalScrollBar", scrollViewer) is ScrollBar vScrollbar)
      {
        // For example, a 17-pixel scrollbar gives a 27-pixel column; nothing changes when no
        // scrollbar is found.
        this.CorrectionColumn.Width = new GridLength(10 + vScrollbar.ActualWidth);
      }

      return size;
    }

    private void HideDateColumn()
    {
      DateColumn.Header = null;
      // Clearing the header, borrowing ExpandAllColumn's header style and setting a zero width
      // together hide the column.
      DateColumn.HeaderContainerStyle = ExpandAllColumn.HeaderContainerStyle;
      DateColumn.Width = 0;
    }

    private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
    {
      // Makes WPF re-query every command's CanExecute; Handled stays false so the event keeps
      // routing.
      CommandManager.InvalidateRequerySuggested();
      e.Handled = false;
    }

    /// <summary>
    /// Walks the whole visual tree below parent depth-first, collecting controls in pre-order;
    /// elements that are not controls are still descended into.
    /// </summary>
    private System.Collections.Generic.List<Control> GetAllChildren(DependencyObject parent)
    {
      System.Collections.Generic.List<Control> childCollection = new System.Collections.Generic.List<Control>();

      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); ++i)
      {
        var childElement = VisualTreeHelper.GetChild(parent, i);
        if (childElement is Control)
        {
          childCollection.Add(childElement as Control);
        }

        childCollection.AddRange(GetAllChildren(childElement));
      }
      return childCollection;
    }

    private void ValidateButton_OnClick(object sender, ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs e)
    {
      this.GetAllChildren(ToolList).OfType<ScrollViewer>().FirstOrDefault()?.ScrollToTop();
    }
  }
}
