/*
 * Implements a filter popup that offers an ascending or descending sort and a checklist of values.
 * A nullable Sort and two flags, SortAscending and SortDescending, are kept in step by change
 * callbacks: null means no sort, true means ascending and false means descending. The filter
 * options come from the DataContext, and each item's text and image are bound when it loads,
 * through converters read from the popup. Each item checkbox adds itself to a list that drives the
 * select-all box. That list is emptied when the popup closes and fills again as items load after
 * the next opening rebinds the options.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;


namespace PelroLin.UI.ToolImporter
{
  /// <summary>
  /// Interaction logic for FilterPopup.xaml
  /// </summary>
  public partial class FilterPopup : Popup
  {
    /// <summary>
    /// Two-way by default, and every change, whether from a binding or from code, updates both
    /// flags: for example null clears both, and false sets only SortDescending.
    /// </summary>
    public static readonly DependencyProperty SortProperty = DependencyProperty.Register(
      "Sort", typeof(bool?), typeof(FilterPopup), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSortChangedEvent));

    private static void OnSortChangedEvent(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      bool? newValue = GetSort(obj);

      // No sort turns both flags off. Setting them re-enters their callbacks, which find Sort
      // already null and change nothing further.
      if (newValue == null)
      {
        obj.SetValue(SortAscendingProperty, false);
        obj.SetValue(SortDescendingProperty, false);
      }
      else
      {
        obj.SetValue(SortAscendingProperty, newValue.Value);
        obj.SetValue(SortDescendingProperty, !newValue.Value);
      }
    }

    /// <summary>
    /// Both flags bind two-way and default to false, and their callbacks turn the pair back into a
    /// null, true or false Sort.
    /// </summary>
    public static readonly DependencyProperty SortAscendingProperty = DependencyProperty.Register(
      "SortAscending", typeof(bool), typeof(FilterPopup), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSortAscendingChangedEvent));

    public static readonly DependencyProperty SortDescendingProperty = DependencyProperty.Register(
      "SortDescending", typeof(bool), typeof(FilterPopup), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSortDescendingChangedEvent));

    private static void OnSortAscendingChangedEvent(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      var sortAscending = GetSortAscending(obj);
      var sortDescending = GetSortDescending(obj);

      // Both flags off means no sort. This is reached when ascending is switched off while
      // descending is already off.
      if (sortAscending == false && sortDescending == false)
      {
        SetSort(obj, null);
      }

      // Turning ascending on turns descending off and sorts ascending. That nested change re-enters
      // the descending callback, which finds nothing more to do.
      if (sortAscending == true)
      {
        SetSortDescending(obj, false);
        SetSort(obj, true);
      }
    }

    private static void OnSortDescendingChangedEvent(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      var sortAscending = GetSortAscending(obj);
      var sortDescending = GetSortDescending(obj);

      if (sortAscending == false && sortDescending == false)
      {
        SetSort(obj, null);
      }

      // Mirrors the ascending case: turning descending on turns ascending off and sorts
      // descending.
      if (sortDescending == true)
      {
        SetSortAscending(obj, false);
        SetSort(obj, false);
      }
    }

    /// <summary>
    /// Read by each value text block when it loads, so a later change reaches only the items that
    /// load afterwards.
    /// </summary>
    public static readonly DependencyProperty PropertyToStringConverterProperty = DependencyProperty.Register(
      "PropertyToStringConverter", typeof(IValueConverter), typeof(FilterPopup), new PropertyMetadata(null));

    public static readonly DependencyProperty PropertyToStringConverterParameterProperty = DependencyProperty.Register(
      "PropertyToStringConverterParameter", typeof(object), typeof(FilterPopup), new PropertyMetadata(null));

    public static readonly DependencyProperty PropertyToImageConverterProperty = DependencyProperty.Register(
      "PropertyToImageConverter", typeof(IValueConverter), typeof(FilterPopup), new PropertyMetadata(null));

    /// <summary>
    /// Path of the property on each filter option that both the text and the image bindings read.
    /// </summary>
    const string ValuePropertyName = "Value";

    /// <summary>
    /// Holds the item checkboxes registered as they load; the select-all logic reads and sets only
    /// these.
    /// </summary>
    private readonly List<CheckBox> checkBoxes = new List<CheckBox>();

    public FilterPopup()
    {
      InitializeComponent();

      RoutedEventHandler okCancelClickEvent = (sender, e) => { IsOpen = false; };
      this.OKButton.Click += okCancelClickEvent;
      this.CancelButton.Click += okCancelClickEvent;
    }

    /// <summary>
    /// Setting from code keeps the flags opposite: for example, SortAscending = false while
    /// SortDescending is false turns descending on. Bindings bypass this setter, so the registered
    /// callbacks do that work for them.
    /// </summary>
    public bool SortAscending
    {
      get => (bool)GetValue(SortAscendingProperty);
      set
      {
        SetValue(SortAscendingProperty, value);
        if (this.SortDescending == value)
        {
          this.SortDescending = !value;
        }
      }   
    }
    
    public bool SortDescending
    {
      get => (bool)GetValue(SortDescendingProperty);
      set
      {
        SetValue(SortDescendingProperty, value);
        if (this.SortAscending == value)
        {
          this.SortAscending = !value;
        }
      }
    }

    /// <summary>
    /// These static accessors read and write the properties on any given object; the callbacks use
    /// them on the popup passed to them.
    /// </summary>
    public static void SetSort(DependencyObject target, bool? value)
    {
      target.SetValue(SortProperty, value);
    }

    public static bool? GetSort(DependencyObject target)
    {
      return (bool?)target.GetValue(SortProperty);
    }

    public static void SetSortAscending(DependencyObject target, bool value)
    {
      target.SetValue(SortAscendingProperty, value);
    }

    public static bool GetSortAscending(DependencyObject target)
    {
      return (bool)target.GetValue(SortAscendingProperty);
    }

    public static void SetSortDescending(DependencyObject target, bool value)
    {
      target.SetValue(SortDescendingProperty, value);
    }

    public static bool GetSortDescending(DependencyObject target)
    {
      return (bool)target.GetValue(SortDescendingProperty);
    }

    public static void SetPropertyToStringConverter(DependencyObject target, IValueConverter value)
    {
      target.SetValue(PropertyToStringConverterProperty, value);
    }

    public static IValueConverter GetPropertyToStringConverter(DependencyObject target)
    {
      return (IValueConverter)target.GetValue(PropertyToStringConverterProperty);
    }

    public static void SetPropertyToStringConverterParameter(DependencyObject target, object value)
    {
      target.SetValue(PropertyToStringConverterParameterProperty, value);
    }

    public static object GetPropertyToStringConverterParameter(DependencyObject target)
    {
      return target.GetValue(PropertyToStringConverterParameterProperty);
    }

    public static void SetPropertyToImageConverter(DependencyObject target, IValueConverter value)
    {
      target.SetValue(PropertyToImageConverterProperty, value);
    }

    public static IValueConverter GetPropertyToImageConverter(DependencyObject target)
    {
      return (IValueConverter)target.GetValue(PropertyToImageConverterProperty);
    }

    /// <summary>
    /// The filter options are the popup's DataContext; closing the popup deleted the binding.
    /// </summary>
    private void OnFilterPopupOpenedEvent(object sender, EventArgs e)
    {
      // Bind FilterOptionsItemsControl's ItemsSource to the DataContext again.
      this.FilterOptionsItemsControl.SetBinding(ItemsControl.ItemsSourceProperty, new Binding());
    }

    /// <summary>
    /// Emptying the list here keeps it to the checkboxes that load after the next opening rebinds
    /// the items.
    /// </summary>
    private void OnFilterPopupClosedEvent(object sender, EventArgs e)
    {
      // Delete FilterOptionsItemsControl's ItemsSource - in order to delete unnecessary references (Bindings).
      this.FilterOptionsItemsControl.SetValue(ItemsControl.ItemsSourceProperty, null);

      // Clear the list with checkboxes.
      this.checkBoxes.Clear();
    }

    #region Sorting

    /// <summary>
    /// The flags are also set explicitly because SetSort fires no callback when Sort already holds
    /// the value.
    /// </summary>
    private void OnSortAscendingMenuItemClickEvent(object sender, RoutedEventArgs e)
    {
      SetSort(this, true);
      SetSortAscending(this, true);
      SetSortDescending(this, false);
      IsOpen = false;
    }

    private void OnSortDescendingMenuItemClickEvent(object sender, RoutedEventArgs e)
    {
      SetSort(this, false);
      SetSortAscending(this, false);
      SetSortDescending(this, true);
      IsOpen = false;
    }

    #endregion

    #region Filtering   

    /// <summary>
    /// Binds the item's Value through the string converter and its parameter, both taken from the
    /// popup at load time. An exception while building the binding is caught and leaves the text
    /// unbound.
    /// </summary>
    private void OnValueTextBlockLoadedEvent(object sender, RoutedEventArgs e)
    {
      if (sender is TextBlock textBlock)
      {
        try
        {
          Binding bin = new Binding(ValuePropertyName)
          {
            Converter = GetPropertyToStringConverter(this),
            ConverterParameter = GetPropertyToStringConverterParameter(this)
          };
          BindingOperations.SetBinding(textBlock, TextBlock.TextProperty, bin);
        }
        catch (Exception)
        {
        }
      }
    }

    private void OnValueImageLoadedEvent(object sender, RoutedEventArgs e)
    {
      if (sender is Image image)
      {
        IValueConverter converter = GetPropertyToImageConverter(this);
        // Without an image converter the image is collapsed so that it takes up no space.
        if (converter == null)
        {
          image.Visibility = Visibility.Collapsed;
          return;
        }

        try
        {
          Binding bin = new Binding(ValuePropertyName)
          {
            Converter = converter
          };
          BindingOperations.SetBinding(image, Image.SourceProperty, bin);
        }
        catch (Exception)
        {
        }
      }
    }

    private void OnSelectAllCheckBoxClickEvent(object sender, RoutedEventArgs e)
    {
      if (!(sender is CheckBox))
      {
        return;
      }

      // Select-all clears the boxes only from a full selection. All checked gives false, so every
      // box is cleared; none or some checked gives true, so every box is checked.
      bool? agggregateSelectionState = AggregateSelectionState();
      bool newCheckBoxesState = !(agggregateSelectionState ?? false);

      foreach (CheckBox checkBox in this.checkBoxes)
      {
        checkBox.IsChecked = newCheckBoxesState;
      }

      // Set explicitly so that the box shows the new state rather than the value its own click
      // toggled it to.
      this.SelectAllCheckBox.IsChecked = newCheckBoxesState;
    }

    private void OnIsSelectedCheckBoxLoadedEvent(object sender, RoutedEventArgs e)
    {
      this.checkBoxes.Add(sender as CheckBox);
    }

    private void OnIsSelectedCheckBoxClickEvent(object sender, RoutedEventArgs e)
    {
      // After a single box changes, the select-all box shows all, none, or null for a mix, which
      // is the indeterminate state.
      this.SelectAllCheckBox.IsChecked = AggregateSelectionState();
    }

    /// <summary>
    /// Returns false when no box is checked, which includes an empty list, true when every box is
    /// checked, and null for a mix. hasFalse starts true and stays true only while every box is
    /// checked, and an unset (null) box counts as unchecked.
    /// </summary>
    private bool? AggregateSelectionState()
    {
      bool? result = null;
      bool hasTrue = false;
      bool hasFalse = true;

      foreach (CheckBox checkBox in this.checkBoxes)
      {
        hasTrue |= checkBox.IsChecked ?? false;
        hasFalse &= checkBox.IsChecked ?? false;
      }

      if (!hasTrue)
      {
        result = false;
      }
      else if (hasFalse)
      {
        result = true;
      }

      return result;
    }

    #endregion
  }
}
