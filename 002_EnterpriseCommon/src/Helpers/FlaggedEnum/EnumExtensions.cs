using System;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Helpers.FlaggedEnum
{
    /// <summary>
    /// Tests of [Flags] enum values.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// True when the value has any of the flags set.
        /// </summary>
        public static bool IsFlagSet<T>(this T value, T flags) where T : struct, Enum
        {
            return (Convert.ToUInt64(value) & Convert.ToUInt64(flags)) != 0;
        }

        /// <summary>
        /// All the members of <typeparamref name="T"/>, in the order of their values.
        /// </summary>
        public static IEnumerable<T> GetValues<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// The value, given as an object, as a member of <typeparamref name="T"/>.
        /// </summary>
        public static T GetValue<T>(object value) where T : struct
        {
            return (T)Enum.ToObject(typeof(T), value);
        }
    }
}
