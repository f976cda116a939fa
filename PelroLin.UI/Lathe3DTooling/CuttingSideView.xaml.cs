namespace PelroLin.UI.Lathe3DTooling {
    using CNCSoftware.Controls;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// CuttingSideView.xaml の相互作用ロジック
    /// </summary>
    public partial class CuttingSideView : UserControl {

        /// <summary>
        /// <see cref="CuttingSideView"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public CuttingSideView() {
            // InitializeComponent loads the XAML and assigns the named fields, so
            // RightHandedRadioButton and LeftHandedRadioButton are null until it has run.
            InitializeComponent();
        }

    }

}
