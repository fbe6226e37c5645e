/*
 * Turns a bound diameter into the radius Size that an arc segment needs.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TorroFen.Converters
{
    /// <summary>
    /// Converts a double and calculates the corresponding (width) size of the arc.
    /// </summary>
    public class ArcSizeConverter : IValueConverter
    {
        /// <summary>
        /// A positive double d gives Size(d/2, d/2), e.g. 80 gives 40 by 40; zero, negatives, null
        /// and boxed ints give an empty Size of 0 by 0.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double && (double)value > 0)
            {
                return new Size((double)value / 2, (double)value / 2);
            }
            return new Size();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
