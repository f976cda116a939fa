/*
 * Code-behind whose constructor only loads the control's XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PelroLin.UI.Lathe3DTooling;

public partial class WorkPieceSideConnectionModalView : UserControl
{
    public WorkPieceSideConnectionModalView() => InitializeComponent();
}
