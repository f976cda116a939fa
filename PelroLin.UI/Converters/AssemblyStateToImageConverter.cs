using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using AssemblyState = PelroLin.ViewModels.ToolAssemblyRecordViewModel.RecordState;

namespace PelroLin.UI.Converters;

/// <summary>
/// An IValueConverter that converts an assembly processing state into a corresponding image.
/// <para>
/// See <see cref="AssemblyState"/> for details on each state's enum numeric value.
/// </para>
/// </summary>
[ValueConversion(typeof(int), typeof(ImageSource))]  // Yes, integer. Not enum.
public class AssemblyStateToImageConverter : IValueConverter
{
    /// <summary>
    /// The image displayed as the <see cref="AssemblyState.Success"/> state (numeric value 0)
    /// </summary>
    public ImageSource SuccessImage { get; set; }
    /// <summary>
    /// The image displayed as the <see cref="AssemblyState.Info"/> state (numeric value 1)
    /// </summary>

    public ImageSource InfoImage { get; set; }
    /// <summary>
    /// The image displayed as the <see cref="AssemblyState.Issue"/> state (numeric value 2)
    /// </summary>
    public ImageSource IssueImage { get; set; }
    /// <summary>
    /// The image displayed as the <see cref="AssemblyState.Invalid"/> state (numeric value 3)
    /// </summary>
    public ImageSource InvalidImage { get; set; }
    /// <summary>
    /// The image displayed as the <see cref="AssemblyState.Error"/> state (numeric value 4)
    /// </summary>
    public ImageSource ErrorImage { get; set; }

    /// <summary>
    /// Converts an assembly's processing state value to a corresponding image
    /// </summary>
    /// <param name="value">An AssemblyState value represented as an int</param>
    /// <param name="targetType">Not used in this method</param>
    /// <param name="parameter">Not used in this method</param>
    /// <param name="culture">Not used in this method</param>
    /// <returns>An ImageSource that represents an assembly processing state</returns>
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // The value is a boxed int, not an AssemblyState enum, so the cast below unboxes it
        // directly.
        int state;
        try
        {
            // The unboxing cast succeeds only for a boxed int; a boxed enum or any other type
            // throws, which is why the binding must supply an int.
            state = (int)value;
        }
        catch (System.Exception)
        {
            // Returning UnsetValue on a null or non-int value makes WPF use the fallback or
            // default value instead of showing a wrong image.
            return DependencyProperty.UnsetValue;
        }

        // Any value outside 0 to 3, such as 4, 7 or -1, shows ErrorImage, so unknown states
        // display as errors.
        var result = state switch
        {
            0 => SuccessImage,
            1 => InfoImage,
            2 => IssueImage,
            3 => InvalidImage,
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
