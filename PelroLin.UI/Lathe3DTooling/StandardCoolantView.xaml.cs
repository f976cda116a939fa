/*
 * WPF user control whose constructor just runs InitializeComponent, which loads the XAML and
 * connects its named elements.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
	public partial class StandardCoolantView : UserControl, System.Windows.Markup.IComponentConnector
	{
        public StandardCoolantView()
        {
            InitializeComponent();
        }
    }
}
