/*
 * Halves a bound size to give the centre coordinate for a rotation.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TorroFen.Converters
{
    /// <summary>
    /// Converter for the rotate transform helper
    /// Only for internal library use.
    /// </summary>
    public class RotateTransformCentreConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double: 120.0 gives 60.0, while an int throws
            // InvalidCastException and null throws NullReferenceException when unboxed.
            return (double)value / 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
