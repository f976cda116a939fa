/*
 * Code-behind for a WPF user control that adds no members of its own, so all of its content comes
 * from its markup.
 */
using CNCSoftware.Controls;
using System.Windows;
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
    /// <summary>
    /// Interaction logic for MachineConnectionView.xaml
    /// </summary>
    public partial class MachineConnectionView : UserControl
    {
        #region >>--------------------------------------------Constructor Region--------------------------------------------
        // ======================////======================
        //
        public MachineConnectionView()
        //
        // ======================////======================
        {
            // Each new instance parses the markup afresh, so separate instances share no visual
            // elements.
            this.InitializeComponent();
        }
        #endregion
    }
}
