/*
 * WPF user control code-behind with no state or handlers; InitializeComponent in the constructor
 * loads the XAML.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
    public partial class GeneralTurningInsertDimensionsAnsiTrigonView : UserControl
    {
        public GeneralTurningInsertDimensionsAnsiTrigonView()
        {
            InitializeComponent();
        }
    }
}
