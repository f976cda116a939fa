namespace PelroLin.UI.Lathe3DTooling {
    using CNCSoftware.Controls;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// DefinitionView.xaml の相互作用ロジック
    /// </summary>
    public partial class DefinitionView : UserControl {

        /// <summary>
        /// <see cref="DefinitionView"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public DefinitionView() {
            // Creates NameTextBox and the four evaluator boxes from XAML; code that reads them
            // must come after this call.
            InitializeComponent();
        }

    }

}
