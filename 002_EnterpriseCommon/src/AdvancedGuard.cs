using System;
using System.Linq;

namespace Enterprise.Common
{
    /// <summary>
    /// Checks of arguments that take their names from the caller's code.
    /// </summary>
    public static class AdvancedGuard
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> for the first property of <paramref name="values"/> that is
        /// null, named after that property: <c>CheckValuesNotNull(new { stream })</c> names "stream".
        /// </summary>
        /// <param name="values">An anonymous object whose properties are the checked values.</param>
        public static void CheckValuesNotNull(this object values)
        {
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            foreach (var property in values.GetType().GetProperties())
            {
                if (property.GetValue(values, null) == null)
                {
                    throw new ArgumentNullException(property.Name);
                }
            }
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when one of the values is null, naming its position.
        /// </summary>
        public static void CheckValuesNotNull(object first, object second, params object[] others)
        {
            object[] values = new[] { first, second }.Concat(others).ToArray();
            for (int index = 0; index < values.Length; index++)
            {
                if (values[index] == null)
                {
                    throw new ArgumentNullException("value " + index);
                }
            }
        }
    }
}
