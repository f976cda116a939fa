/*
 * Code-behind for a WPF user control whose content is declared in its XAML; the constructor only
 * loads that markup and adds no behaviour.
 */
namespace PelroLin.UI.Lathe3DTooling {
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// DefinitionDetailsPaneParametersView.xaml の相互作用ロジック
    /// </summary>
    public partial class DefinitionDetailsPaneParametersView : UserControl {

        /// <summary>
        /// <see cref="DefinitionDetailsPaneParametersView"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public DefinitionDetailsPaneParametersView() {
            // Loads the XAML-defined layout into this instance; named elements declared there stay
            // null until this call finishes, so any later setup code belongs after it.
            InitializeComponent();
        }

    }

}
