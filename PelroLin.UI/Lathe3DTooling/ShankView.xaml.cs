/*
 * WPF user control with no logic of its own; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
	public partial class ShankView : UserControl, System.Windows.Markup.IComponentConnector
	{
        public ShankView()
        {
            InitializeComponent();
        }
    }
}
