using System.Windows.Controls;

namespace PelroLin.UI.Applets.MillHolderDesigner
{
    /// <summary>
    /// Interaction logic for DesignerView.xaml
    /// </summary>
    public partial class DesignerView : UserControl
    {
        public DesignerView()
        {
            // Named tab items stay null until InitializeComponent loads the XAML.
            InitializeComponent();
        }
    }
}
