using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
  /// <summary>
  /// Interaction logic for AssemblyView.xaml
  /// </summary>
  public partial class AssemblyView : UserControl
  {
    /// <summary>
    /// This view only loads its XAML and has no code-behind logic.
    /// </summary>
    public AssemblyView()
    {
      InitializeComponent();
    }
  }
}
