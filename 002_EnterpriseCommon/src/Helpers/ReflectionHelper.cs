using System;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Helpers
{
    /// <summary>
    /// Reads types and their members by reflection.
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// The attributes of type <typeparamref name="TAttribute"/> on the field that declares
        /// <paramref name="enumValue"/>; none for a value that no field declares (such as a combination of flags).
        /// </summary>
        public static IEnumerable<TAttribute> GetEnumItemAttributes<TEnum, TAttribute>(TEnum enumValue)
            where TEnum : struct
            where TAttribute : Attribute
        {
            var field = typeof(TEnum).GetField(enumValue.ToString());
            return field == null
                ? Enumerable.Empty<TAttribute>()
                : field.GetCustomAttributes(typeof(TAttribute), false).Cast<TAttribute>();
        }
    }
}
