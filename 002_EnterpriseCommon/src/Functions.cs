using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Functions to pass where a delegate is expected.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// The predicate that every value passes.
        /// </summary>
        public static bool GetTrue<T>(T value)
        {
            return true;
        }

        /// <summary>
        /// The function, throwing <see cref="InvalidOperationException"/> where it would give null.
        /// </summary>
        public static Func<T, TResult> ToNotNullResultGuarded<T, TResult>(this Func<T, TResult> function)
            where TResult : class
        {
            return argument => Guard.GetNotNull(function(argument), () => new InvalidOperationException("The function gave null for " + argument + "."));
        }
    }
}
