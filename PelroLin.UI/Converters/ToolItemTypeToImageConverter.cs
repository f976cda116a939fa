using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using ToolItemType = PelroLin.ViewModels.ToolItemRecordViewModel.ToolItemType;

namespace PelroLin.UI.Converters;

/// <summary>
/// An IValueConverter that converts the value of a ToolItemType instance to a corresponding image.
/// </summary>
[ValueConversion(typeof(int), typeof(ImageSource))]  // Yes, integer. Not enum.
public class ToolItemTypeToImageConverter : IValueConverter
{
    /// <summary>
    /// The image for the <see cref="ToolItemType.Holder"/> type (numeric value 1)
    /// </summary>
    public ImageSource HolderImage { get; set; }

    /// <summary>
    /// The image for the <see cref="ToolItemType.Tool"/> type (numeric value 0)
    /// </summary>
    public ImageSource ToolImage { get; set; }
    /// <summary>
    /// The image for the <see cref="ToolItemType.Accessory"/> type (numeric value 4)
    /// </summary>
    public ImageSource AccessoryImage { get; set; }
    /// <summary>
    /// The image for the <see cref="ToolItemType.Assembly"/> type (numeric value 5)
    /// </summary>
    public ImageSource AssemblyImage { get; set; }
    /// <summary>
    /// The image for the <see cref="ToolItemType.TurnHolder"/> type (numeric value 2)
    /// </summary>
    public ImageSource TurnHolderImage { get; set; }
    /// <summary>
    /// The image for the <see cref="ToolItemType.Insert"/> type (numeric value 3)
    /// </summary>
    public ImageSource InsertImage { get; set; }

    /// <summary>
    /// Converts a ToolItemType enum value to a corresponding image
    /// </summary>
    /// <param name="value">An ToolItemType enum value represented as an int</param>
    /// <param name="targetType">Not used in this method</param>
    /// <param name="parameter">Not used in this method</param>
    /// <param name="culture">Not used in this method</param>
    /// <returns>An ImageSource that represents a ToolItemType enum value</returns>
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        int type;
        try
        {
            // Only a boxed int unboxes here; a boxed enum or any other type throws and leads to
            // UnsetValue.
            type = (int)value;
        }
        catch (System.Exception)
        {
            return DependencyProperty.UnsetValue;
        }

        // The property order above does not match the numeric values; this switch defines the
        // mapping, and any unknown value falls back to ToolImage instead of an error image.
        return type switch
        {
            0 => ToolImage,
            1 => HolderImage,
            2 => TurnHolderImage,
            3 => InsertImage,
            4 => AccessoryImage,
            5 => AssemblyImage,
            _ => ToolImage
        };
    }

    /// <summary>
    /// Throws a <see cref="System.NotSupportedException"/> exception
    /// </summary>
    /// <param name="value">Not used in this method</param>
    /// <param name="targetType">Not used in this method</param>
    /// <param name="parameter">Not used in this method</param>
    /// <param name="culture">Not used in this method</param>
    /// <returns></returns>
    /// <exception cref="NotSupportedException">Always throws a NotSupportedException</exception>
    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException("ConvertBack is not supported in this Converter.");
    }
}
