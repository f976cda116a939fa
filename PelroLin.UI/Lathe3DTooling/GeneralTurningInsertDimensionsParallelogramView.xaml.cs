/*
 * WPF user control with an empty code-behind apart from the constructor's InitializeComponent
 * call, which loads its XAML.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
    public partial class GeneralTurningInsertDimensionsParallelogramView : UserControl
    {
        public GeneralTurningInsertDimensionsParallelogramView()
        {
            InitializeComponent();
        }
    }
}
