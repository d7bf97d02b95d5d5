using System;

namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    ///   Provides validation methods for arguments
    /// </summary>
    public static class Guard
    {
        /// <summary>
        ///   Returns <paramref name="value"/> when it is not <code>null</code>; otherwise throws <see cref="ArgumentNullException"/> with <paramref name="valueName"/>.
        /// </summary>
        /// <typeparam name="T"> Type of <paramref name="value"/> </typeparam>
        /// <param name="value"> Value </param>
        /// <param name="valueName"> Name of <paramref name="value"/> </param>
        public static T GetNotNull<T>(T value, string valueName) where T : class
        {
            // With the class constraint this compares by reference, so an overloaded == on T plays
            // no part.
            if (value == null)
            {
                throw new ArgumentNullException(valueName);
            }

            return value;
        }

        /// <summary>
        ///   Returns <paramref name="value"/> when it is not <code>null or empty string</code>.
        /// Otherwise throws <see cref="ArgumentNullException"/> with <paramref name="valueName"/>.
        /// </summary>
        /// <param name="value"> Value </param>
        /// <param name="valueName"> Name of <paramref name="value"/> </param>
        public static string GetNotEmpty(string value, string valueName)
        {
            // Only null and "" are rejected; a whitespace-only string passes.
            if (string.IsNullOrEmpty(value))
            {
                // ArgumentNullException derives from ArgumentException, so handlers for either
                // type catch the empty-string case too.
                throw new ArgumentNullException(valueName, "Argument '" + valueName + "' cannot be null or resolve to an empty string : '" + value + "'.");
            }

            return value;
        }

        /// <summary>
        /// Throws InvalidOperationException, not an argument exception; the condition text is used
        /// only in the message.
        /// </summary>
        public static void CheckTrue(bool check, string condition)
        {
            if(!check)
            {
                // Example: CheckTrue(false, "x > 0") throws with "Condition x > 0 cannot be
                // false".
                throw new InvalidOperationException("Condition " + condition + " cannot be false");
            }
        }
    }
}
