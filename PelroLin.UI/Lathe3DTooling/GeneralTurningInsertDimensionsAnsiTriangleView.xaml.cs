/*
 * Code-behind for a WPF user control; construction only runs InitializeComponent, so all visuals
 * come from XAML.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
    public partial class GeneralTurningInsertDimensionsAnsiTriangleView : UserControl
    {
        public GeneralTurningInsertDimensionsAnsiTriangleView()
        {
            InitializeComponent();
        }
    }
}
