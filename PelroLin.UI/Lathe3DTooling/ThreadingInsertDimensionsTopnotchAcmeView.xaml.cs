/*
 * WPF user control with no code-behind logic; its constructor calls InitializeComponent, which
 * parses the XAML and wires up named elements through IComponentConnector.
 */
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
	public partial class ThreadingInsertDimensionsTopnotchAcmeView : UserControl, System.Windows.Markup.IComponentConnector
	{
        public ThreadingInsertDimensionsTopnotchAcmeView()
        {
            InitializeComponent();
        }
    }
}
