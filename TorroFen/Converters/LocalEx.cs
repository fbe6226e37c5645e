/*
 * Helpers that the arc converters use to read bound objects as doubles and to test for NaN.
 */
using System.Collections.Generic;
using System.Linq;

namespace TorroFen.Converters
{
    internal static class LocalEx
    {
        /// <summary>
        /// Extracts a (nan) double from an object.
        /// </summary>
        public static double ExtractDouble(this object val)
        {
            // Only a boxed double passes; an int, a string or null becomes NaN, and infinities
            // become NaN too, so callers need check NaN alone.
            var num = (val as double?) ?? double.NaN;
            return !double.IsInfinity(num) ? num : double.NaN;
        }

        /// <summary>
        /// Returns true if any of the nums are nan (not a number)
        /// </summary>
        public static bool AnyNan(this IEnumerable<double> vals) => vals.Any(double.IsNaN);
    }
}
