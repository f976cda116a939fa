/*
 * WPF user control whose content lives wholly in XAML; the constructor's only job is loading that
 * markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
	public partial class ThreadingInsertDimensionsView : UserControl, System.Windows.Markup.IComponentConnector
	{
        public ThreadingInsertDimensionsView()
        {
            InitializeComponent();
        }
    }
}
