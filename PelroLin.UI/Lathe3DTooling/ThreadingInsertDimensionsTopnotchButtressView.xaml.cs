/*
 * WPF user control defined by its XAML; the constructor only calls InitializeComponent, so named
 * child elements are null until that call completes.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
	public partial class ThreadingInsertDimensionsTopnotchButtressView : UserControl, System.Windows.Markup.IComponentConnector
	{
        public ThreadingInsertDimensionsTopnotchButtressView()
        {
            InitializeComponent();
        }
    }
}
