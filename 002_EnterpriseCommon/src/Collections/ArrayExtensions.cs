using System;

namespace Enterprise.Common.Collections
{
    /// <summary>
    /// Algorithms over arrays.
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>
        /// Hands each value to the setter at its index: the first value to the first setter, and so on.
        /// </summary>
        public static void GetMultiple<T>(this T[] values, params Action<T>[] setters)
        {
            Guard.CheckTrue(values.Length == setters.Length, "setters");
            for (int index = 0; index < values.Length; index++)
            {
                setters[index](values[index]);
            }
        }
    }
}
