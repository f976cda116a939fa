/*
 * Logic-free WPF user control; InitializeComponent in the constructor loads the XAML layout, and
 * any data shown comes from markup or bindings.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
	public partial class ThreadingInsertDimensionsTopnotchUnNptView : UserControl, System.Windows.Markup.IComponentConnector
	{
        public ThreadingInsertDimensionsTopnotchUnNptView()
        {
            InitializeComponent();
        }
    }
}
