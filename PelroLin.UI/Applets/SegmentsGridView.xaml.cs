namespace PelroLin.UI.Applets
{
    /// <summary>
    /// Interaction logic for SegmentsGridView.xaml
    /// </summary>
    public partial class SegmentsGridView : System.Windows.Controls.UserControl
    {
        public SegmentsGridView()
        {
            // Must run first so SegmentDataGrid exists before any code uses it.
            InitializeComponent();
        }
    }
}
