/*
 * Code-behind for a WPF user control whose visuals and bindings are declared in XAML; this class
 * contributes only the constructor that loads them.
 */
namespace PelroLin.UI.Lathe3DTooling {
    using CNCSoftware.Controls;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// GeneralTurningDefinitionView.xaml の相互作用ロジック
    /// </summary>
    public partial class GeneralTurningDefinitionView : UserControl {

        /// <summary>
        /// <see cref="GeneralTurningDefinitionView"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public GeneralTurningDefinitionView() {
            // Instantiates the markup from the matching XAML file; removing or reordering this
            // call leaves an empty control whose named elements cannot be used.
            InitializeComponent();
        }

    }

}
