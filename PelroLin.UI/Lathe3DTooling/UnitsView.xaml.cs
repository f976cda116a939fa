using System.Windows.Controls;
using CNCSoftware.Controls;

namespace PelroLin.UI.Lathe3DTooling;

/// <summary>
/// Interaction logic for UnitsView.xaml
/// </summary>
public partial class UnitsView : UserControl
{
    /// <summary>
    /// InitializeComponent loads the XAML markup, so named elements exist only after this call.
    /// </summary>
    public UnitsView() => InitializeComponent();
}
