/*
 * Code-behind for a WPF user control whose layout lives in its XAML; this part adds no logic
 * beyond loading that markup in the constructor.
 */
namespace PelroLin.UI.Lathe3DTooling {
    using CNCSoftware.Controls;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// DefaultCuttingParametersView.xaml の相互作用ロジック
    /// </summary>
    public partial class DefaultCuttingParametersView : UserControl {

        /// <summary>
        /// <see cref="DefaultCuttingParametersView"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public DefaultCuttingParametersView() {
            // Builds the element tree from the compiled XAML and hooks up named elements, so it
            // must run before any of them is touched; without it the control stays empty.
            InitializeComponent();
        }

    }

}
