/*
 * Markup-only WPF user control; the constructor loads the XAML, and named elements are usable only
 * after InitializeComponent returns.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
	public partial class StockPreviewSettings : UserControl, System.Windows.Markup.IComponentConnector
	{
        public StockPreviewSettings()
        {
            InitializeComponent();
        }
    }
}
