using System.Windows.Controls;

namespace PelroLin.UI.Lathe3DTooling
{
  /// <summary>
  /// The catalog item picker (manufacturer, grade) beside an "add" toggle button; the views use it
  /// as a plain ComboBox.
  /// </summary>
  public class CatalogItemComboBox : ComboBox
  {
  }
}
