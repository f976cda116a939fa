/*
 * Code-behind holds no logic, so this control's content and behaviour come entirely from its XAML
 * markup.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
	public partial class SideView : UserControl, System.Windows.Markup.IComponentConnector
	{
        public SideView()
        {
            InitializeComponent();
        }
    }
}
