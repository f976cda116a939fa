/*
 * Code-behind that loads its XAML content and adds a string BreadCrumbHint dependency property,
 * null by default.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling;

public partial class WorkPieceSideConnectionView : UserControl
{
    /// <summary>
    /// The registered name must match the wrapper property below, because XAML finds the property
    /// by that name.
    /// </summary>
    public static readonly DependencyProperty BreadCrumbHintProperty = 
        DependencyProperty.Register("BreadCrumbHint", typeof(string), typeof(WorkPieceSideConnectionView), 
        new PropertyMetadata(null));

    [Localizability(LocalizationCategory.Text)]
    public string BreadCrumbHint
    {
        get => (string)GetValue(BreadCrumbHintProperty);
        set => SetValue(BreadCrumbHintProperty, value);
    }

    public WorkPieceSideConnectionView() => InitializeComponent();
}
