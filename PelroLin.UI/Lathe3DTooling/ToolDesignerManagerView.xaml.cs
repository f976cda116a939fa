/*
 * Code-behind for a WPF user control; its constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
    /// <summary>
    /// Interaction logic for ToolDesignerManagerView.xaml
    /// </summary>
    public partial class ToolDesignerManagerView : UserControl
    {
        public ToolDesignerManagerView()
        {
            // Builds the XAML-declared content; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
