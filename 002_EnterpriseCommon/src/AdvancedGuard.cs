using System;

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
    }
}
