/*
 * Code-behind for a WPF user control whose constructor does nothing beyond loading the associated
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
    /// <summary>
    /// Interaction logic for InsertsView.xaml
    /// </summary>
    public partial class InsertsView : UserControl
    {
        #region >>--------------------------------------------Constructor Region--------------------------------------------
        // ======================////======================
        //
        public InsertsView()
        //
        // ======================////======================
        {
            // Loads the markup and connects the named elements and event handlers declared there,
            // so code that touches them must run after this call.
            InitializeComponent();
        }     
        #endregion
    }
}
