/*
 * Turns a value whose text parses as a number into true when that number is non-zero.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TorroFen.Converters
{
    /// <summary>
    /// Converts to true iff the value is a number other than zero.
    /// </summary>
    public class NotZeroConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null becomes "", which does not parse, so null and non-numeric text return null
            // rather than false; "0.0" gives false and "-3" gives true.
            if (double.TryParse((value??"").ToString(), out double dw))
            {
                return Math.Abs(dw) > 0;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
