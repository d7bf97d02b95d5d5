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
    
        /// <summary>
        /// True for the types that are compared and printed as one value: primitives, enums, strings, decimals,
        /// dates, time spans and GUIDs.
        /// </summary>
        public static bool IsPrimitiveType(Type type)
        {
            return type.IsPrimitive
                || type.IsEnum
                || type == typeof(string)
                || type == typeof(decimal)
                || type == typeof(DateTime)
                || type == typeof(DateTimeOffset)
                || type == typeof(TimeSpan)
                || type == typeof(Guid);
        }

        /// <summary>
        /// True for a generic collection type: one that is, or implements, <see cref="IEnumerable{T}"/> of some
        /// item type (a string is none).
        /// </summary>
        public static bool IsGenericCollection(Type type)
        {
            return type != typeof(string)
                && new[] { type }.Concat(type.GetInterfaces())
                    .Any(candidate => candidate.IsGenericType && candidate.GetGenericTypeDefinition() == typeof(IEnumerable<>));
        }
    }
}
