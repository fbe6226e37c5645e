/*
 * Maps a value within a range to a point on the circle that fits a square of the given size. The
 * angle is measured clockwise from the top, which gives the end point of a progress arc.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace TorroFen.Converters
{
    /// <summary>
    /// Calculates the end point of the arc.
    /// </summary>
    public class ArcEndPointConverter : IMultiValueConverter
    {
        /// <summary>
        /// Expects values in the order size, value, min, max, and optionally a fifth percentage.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double conversionSize = values[0].ExtractDouble();
            double conversionValue = values[1].ExtractDouble();
            double conversionMinValue = values[2].ExtractDouble();
            double conversionMaxValue = values[3].ExtractDouble();

            // Any input that is not a boxed double, or is infinite, has become NaN, and DoNothing
            // leaves the bound target unchanged.
            if (new[] { conversionSize, conversionValue, conversionMinValue, conversionMaxValue }.AnyNan())
            {
                return Binding.DoNothing;
            }
            if (values.Count() == 5)
            {
                double percentValue = values[4].ExtractDouble();
                if (!double.IsNaN(percentValue) && percentValue > 0)
                {
                    // A positive fifth value replaces the value: with min 50, max 150 and 0.25, the
                    // value becomes 75.
                    conversionValue = conversionMinValue + ((conversionMaxValue - conversionMinValue) * percentValue);
                }
            }
            // A range where max is not above min counts as full, which gives a whole circle.
            double perc = conversionMaxValue <= conversionMinValue ? 1 : (conversionValue - conversionMinValue) / (conversionMaxValue - conversionMinValue);
            // The MidPoint parameter halves the fraction, placing the point midway along the arc.
            if (Equals(parameter, ParameterMidPoint)) { perc = perc / 2; }
            double angle = 360 * perc * (Math.PI / 180);
            Point arcCenter = new Point((conversionSize / 2), (conversionSize / 2));
            double arcRadius = conversionSize / 2;
            double x = (Math.Cos(angle)) * arcRadius;
            double y = (Math.Sin(angle)) * arcRadius;
            // Sine gives the horizontal offset and cosine the upward one. With size 100, range 0
            // to 100 and value 25, the angle is π/2 and the result is (100, 50); value 0 gives the
            // top (50, 0).
            return new Point(arcCenter.X + y, arcCenter.Y - x);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Global mid point param const.
        /// </summary>
        public const string ParameterMidPoint = "MidPoint";
    }
}
