using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CheckMessageType = PelroLin.ViewModels.ResultMessageViewModel.ResultMessageType;

namespace PelroLin.UI.Converters;

/// <summary>
/// An IValueConverter that converts a CheckMessageType enum value into a corresponding image.
/// <para>
/// See <see cref="CheckMessageType"/> for details on each type's enum numeric value.
/// </para>
/// </summary>
[ValueConversion(typeof(int), typeof(ImageSource))]  // Yes, integer. Not enum.
public class MessageTypeToImageConverter : IValueConverter
{
    /// <summary>
    /// The image displayed as the <see cref="CheckMessageType.Info"/> type (numeric value 0)
    /// </summary>
    public ImageSource InfoImage { get; set; }
    /// <summary>
    /// The image displayed as the <see cref="CheckMessageType.Warning"/> type (numeric value 1)
    /// </summary>
    public ImageSource WarningImage { get; set; }
    /// <summary>
    /// The image displayed as the <see cref="CheckMessageType.Error"/> type (numeric value 2)
    /// </summary>
    public ImageSource ErrorImage { get; set; }

    /// <summary>
    /// Converts a CheckMessageType enum value to a corresponding image
    /// </summary>
    /// <param name="value">A CheckMessageType enum value represented as an int</param>
    /// <param name="targetType">Not used in this method</param>
    /// <param name="parameter">Not used in this method</param>
    /// <param name="culture">Not used in this method</param>
    /// <returns>An ImageSource that represents a CheckMessageType enum value</returns>
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        int type;
        try
        {
            // The unboxing cast accepts only a boxed int; an enum value, null or other type throws
            // and is handled below.
            type = (int)value;
        }
        catch (System.Exception)
        {
            // UnsetValue lets WPF fall back to the binding's fallback or default value instead of
            // showing a misleading icon.
            return DependencyProperty.UnsetValue;
        }

        // Any value other than 0 or 1, including negatives, maps to ErrorImage, so unrecognized
        // types look like errors.
        var result = type switch
        {
            0 => InfoImage,
            1 => WarningImage,
            _ => ErrorImage
        };
        return result;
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
