/*
 * Code-behind for a WPF user control whose only logic is loading its markup when an instance is
 * constructed.
 */
using CNCSoftware.Controls;
using System.Windows;
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
    public partial class HolderView : UserControl
    {
        #region >>--------------------------------------------Constructor Region--------------------------------------------
        // ======================////======================
        //
        public HolderView()
        //
        // ======================////======================
        {
            // Builds the element tree from the markup; named elements stay null until this call
            // runs.
            this.InitializeComponent();
        }
        #endregion
    }
}
