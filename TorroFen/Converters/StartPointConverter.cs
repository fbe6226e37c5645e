/*
 * Gives the top-centre point of a square of the bound width, where an arc begins.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TorroFen.Converters
{
    /// <summary>
    /// Start point converter This must be given through the UI definition because when the arguments
    /// are in the relative arc position.
    /// </summary>
    public class StartPointConverter : IValueConverter
    {
        [Obsolete]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A positive width w gives (w/2, 0), e.g. 100 gives (50, 0), the same point
            // ArcEndPointConverter returns for a value at the minimum; any other input gives (0,
            // 0).
            if (value is double && (double)value > 0)
            {
                return new Point((double)value / 2, 0);
            }
            return new Point();
        }

        [Obsolete]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
