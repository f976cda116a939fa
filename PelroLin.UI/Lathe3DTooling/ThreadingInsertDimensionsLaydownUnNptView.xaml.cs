/*
 * Code-behind for a XAML-defined WPF user control; the constructor loads the markup, so any added
 * setup code belongs after InitializeComponent.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
	public partial class ThreadingInsertDimensionsLaydownUnNptView : UserControl, System.Windows.Markup.IComponentConnector
	{
        public ThreadingInsertDimensionsLaydownUnNptView()
        {
            InitializeComponent();
        }
    }
}
