/*
 * Code-behind that only loads the tool view's XAML, plus a template selector that draws a
 * ComboBox's shown selection differently from its drop-down entries.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelroLin.UI.Applets.MillToolDesigner
{
    /// <summary>
    /// Interaction logic for ToolView.xaml
    /// </summary>
    public partial class ToolView : UserControl
    {
        public ToolView()
        {
            InitializeComponent();
        }
    }

    public class TypeComboBoxItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SelectedTemplate { get; set; }

        public DataTemplate DropDownTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The selection area's presenter has the ComboBox as TemplatedParent, while drop-down
            // entries sit in ComboBoxItem containers, so they, like a null container, get
            // DropDownTemplate.
            if ((container as ContentPresenter)?.TemplatedParent is ComboBox)
            {
                return SelectedTemplate;
            }
            return DropDownTemplate;
        }
    }
}
