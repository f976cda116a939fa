/*
 * Code-behind that only loads the holder component view's XAML layout; it has no logic of its own.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Applets.MillHolderDesigner
{
    /// <summary>
    /// Interaction logic for HolderComponentView.xaml
    /// </summary>
    public partial class HolderComponentView : UserControl
    {
        public HolderComponentView()
        {
            InitializeComponent();
        }
    }
}
