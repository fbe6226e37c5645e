/*
 * Makes a shallow copy of a list: a new list holding the same element references in the same
 * order, so changing one list's membership leaves the other alone.
 */
namespace TorroFen.Common
{
    using System.Collections.Generic;

    internal class CommonHelper
    {
        //复制一个具体对象。
        internal static List<T> Clone<T>(List<T> realObject) where T : class
        {
            return new List<T>(realObject.GetRange(0, realObject.Count));
        }
    }
}
