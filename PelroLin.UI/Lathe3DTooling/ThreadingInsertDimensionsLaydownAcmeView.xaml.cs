/*
 * WPF user control with an empty code-behind; InitializeComponent in the constructor builds the
 * visual tree from XAML before the control is displayed.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
	public partial class ThreadingInsertDimensionsLaydownAcmeView : UserControl, System.Windows.Markup.IComponentConnector
	{
        public ThreadingInsertDimensionsLaydownAcmeView()
        {
            InitializeComponent();
        }
    }
}
