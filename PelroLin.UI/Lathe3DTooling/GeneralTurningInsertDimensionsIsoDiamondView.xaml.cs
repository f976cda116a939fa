/*
 * Code-behind for a WPF user control whose only work is calling InitializeComponent to build the
 * XAML-defined tree.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
    public partial class GeneralTurningInsertDimensionsIsoDiamondView : UserControl
    {
        public GeneralTurningInsertDimensionsIsoDiamondView()
        {
            InitializeComponent();
        }
    }
}
