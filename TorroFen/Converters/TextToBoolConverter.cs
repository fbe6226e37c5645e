/*
 * Treats a bound value as a flag: true when it is a positive int.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TorroFen.Converters
{
    class TextToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gives false; any other value must be a boxed int, so a string or a double
            // throws InvalidCastException.
            return value != null && (int)value > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
