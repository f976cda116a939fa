/*
 * Defines a control with no layout of its own: its look comes from a style keyed by its type,
 * which binds to the seven dependency properties exposed here. A host supplies the grid element, a
 * reset command, tool-type filters with the selected filter, and the searchable column names with
 * the selected column and an item template. The static constructor registers every property before
 * any instance exists, then redirects the default style key to this type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PelroLin.UI.Controls
{
    public class MillToolDesignerGeometryStandardSizesView : UserControl
    {
        /// <summary>
        /// Each field is assigned once in the static constructor, and the name registered there
        /// must match the wrapper property's name for XAML bindings to resolve.
        /// </summary>
        public static readonly DependencyProperty ToolDataGridProperty;
        public static readonly DependencyProperty ResetStandardSizeDataGridCommandTemplateProperty;
        public static readonly DependencyProperty ToolTypeFilterListProperty;
        public static readonly DependencyProperty SelectedToolTypeFilterProperty;
        public static readonly DependencyProperty SelectedSearchColumnProperty;
        public static readonly DependencyProperty SearchColumnNameItemsSourceProperty;
        public static readonly DependencyProperty SearchColumnNameComboBoxItemTemplateProperty;

        static MillToolDesignerGeometryStandardSizesView()
        {
            // Typed as UIElement, so any element can be supplied, not only a DataGrid; it stays
            // null until a host sets it.
            ToolDataGridProperty = DependencyProperty.Register(
                nameof(ToolDataGrid),
                typeof(UIElement),
                typeof(MillToolDesignerGeometryStandardSizesView),
                new PropertyMetadata(null));
            ResetStandardSizeDataGridCommandTemplateProperty = DependencyProperty.Register(
                nameof(ResetStandardSizeDataGridCommandTemplate),
                typeof(ICommand),
                typeof(MillToolDesignerGeometryStandardSizesView),
                new PropertyMetadata(null));
            ToolTypeFilterListProperty = DependencyProperty.Register(
                nameof(ToolTypeFilterList),
                typeof(object),
                typeof(MillToolDesignerGeometryStandardSizesView));
            // Registered without metadata, so the default is null and bindings are one-way by
            // default; pushing a selection back to a view model needs Mode=TwoWay in the binding.
            SelectedToolTypeFilterProperty = DependencyProperty.Register(
                nameof(SelectedToolTypeFilter),
                typeof(object),
                typeof(MillToolDesignerGeometryStandardSizesView));
            SelectedSearchColumnProperty = DependencyProperty.Register(
                nameof(SelectedSearchColumn),
                typeof(object),
                typeof(MillToolDesignerGeometryStandardSizesView));
            SearchColumnNameItemsSourceProperty = DependencyProperty.Register(
                nameof(SearchColumnNameItemsSource),
                typeof(object),
                typeof(MillToolDesignerGeometryStandardSizesView));
            SearchColumnNameComboBoxItemTemplateProperty = DependencyProperty.Register(
                nameof(SearchColumnNameComboBoxItemTemplate),
                typeof(DataTemplate),
                typeof(MillToolDesignerGeometryStandardSizesView));
            // Without this override the control keeps the style key inherited from UserControl, so
            // a style keyed by this type would never be applied.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(MillToolDesignerGeometryStandardSizesView),
                (PropertyMetadata)new FrameworkPropertyMetadata(
                    (object)typeof(MillToolDesignerGeometryStandardSizesView)));
        }

        /// <summary>
        /// Bindings and styles call GetValue and SetValue directly and skip these wrappers, so
        /// logic added to a getter or setter would not run for values set from XAML.
        /// </summary>
        public UIElement ToolDataGrid
        {
            get => (UIElement)GetValue(ToolDataGridProperty);
            set => SetValue(ToolDataGridProperty, (object)value);
        }
        public ICommand ResetStandardSizeDataGridCommandTemplate
        {
            get => (ICommand)GetValue(ResetStandardSizeDataGridCommandTemplateProperty);
            set => SetValue(ResetStandardSizeDataGridCommandTemplateProperty, (object)value);
        }
        public object ToolTypeFilterList
        {
            get => GetValue(ToolTypeFilterListProperty);
            set => SetValue(ToolTypeFilterListProperty, value);
        }
        public object SelectedToolTypeFilter
        {
            get => GetValue(SelectedToolTypeFilterProperty);
            set => SetValue(SelectedToolTypeFilterProperty, value);
        }
        public object SelectedSearchColumn
        {
            get => GetValue(SelectedSearchColumnProperty);
            set => SetValue(SelectedSearchColumnProperty, value);
        }
        public object SearchColumnNameItemsSource
        {
            get => GetValue(SearchColumnNameItemsSourceProperty);
            set => SetValue(SearchColumnNameItemsSourceProperty, value);
        }
        public DataTemplate SearchColumnNameComboBoxItemTemplate
        {
            get => (DataTemplate)GetValue(SearchColumnNameComboBoxItemTemplateProperty);
            set => SetValue(SearchColumnNameComboBoxItemTemplateProperty, (object)value);
        }
    }
}
