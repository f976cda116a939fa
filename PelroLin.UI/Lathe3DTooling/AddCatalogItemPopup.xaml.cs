/*
 * Provides a popup for entering the name of a new catalog item. The label text, the entered name
 * and the OK and Cancel commands are exposed as dependency properties so XAML can bind them. The
 * buttons' Click handlers only close the popup, and each opening puts keyboard focus in the name
 * box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace PelroLin.UI.Lathe3DTooling
{
  /// <summary>
  /// Interaction logic for AddCatalogItemPopup.xaml
  /// </summary>
  public partial class AddCatalogItemPopup : Popup
  {
    public static readonly DependencyProperty TextBoxLabelProperty = DependencyProperty.Register(
       "TextBoxLabel", typeof(string), typeof(AddCatalogItemPopup), new PropertyMetadata(null));

    /// <summary>
    /// Binds two-way by default, so the typed name flows back to the bound source without the
    /// binding having to state a mode.
    /// </summary>
    public static readonly DependencyProperty CatalogItemNameProperty = DependencyProperty.Register(
      "CatalogItemName", typeof(string), typeof(AddCatalogItemPopup), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty OkCommandProperty = DependencyProperty.Register(
      "OkCommand", typeof(ICommand), typeof(AddCatalogItemPopup), new PropertyMetadata(null));

    public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register(
      "CancelCommand", typeof(ICommand), typeof(AddCatalogItemPopup), new PropertyMetadata(null));

    public AddCatalogItemPopup()
    {
      // Shared by both buttons, so either button closes the popup here whatever its command does.
      void OnButtonClickEvent(object sender, RoutedEventArgs e)
      {
        this.IsOpen = false;
      }

      InitializeComponent();

      this.OKButton.Click += OnButtonClickEvent;
      this.CancelButton.Click += OnButtonClickEvent;

      // Runs on every opening, not only the first, so a reopened popup is ready for typing
      // straight away.
      this.Opened += (sender, e) => this.NameTextBox.Focus();
    }

    [Localizability(LocalizationCategory.Label)]
    public string TextBoxLabel
    {
      get { return (string)GetValue(TextBoxLabelProperty); }
      set { SetValue(TextBoxLabelProperty, value); }
    }

    public string CatalogItemName
    {
      get { return (string)GetValue(CatalogItemNameProperty); }
      set { SetValue(CatalogItemNameProperty, value); }
    }

    public ICommand OkCommand
    {
      get { return (ICommand)GetValue(OkCommandProperty); }
      set { SetValue(OkCommandProperty, value); }
    }

    public ICommand CancelCommand
    {
      get { return (ICommand)GetValue(CancelCommandProperty); }
      set { SetValue(CancelCommandProperty, value); }
    }
  }
}
