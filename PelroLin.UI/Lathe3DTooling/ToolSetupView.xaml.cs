using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
    /// <summary>
    /// Interaction logic for ToolSetupView.xaml
    /// </summary>
    public partial class ToolSetupView : UserControl
    {
        /// <summary>
        /// Must run first, or the expanders, radio buttons and evaluator boxes stay null.
        /// </summary>
        public ToolSetupView()
        {
            InitializeComponent();
        }
    }
}
