/*
 * Flips a positive double to its negative.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TorroFen.Converters
{
    class PositiveToNegativeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 12.5 gives -12.5; zero and negatives give 0. A value that is not a boxed double
            // throws InvalidCastException at the unbox.
            return (double)value > 0 ? -(double)value : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
