namespace Enterprise.Common
{
    /// <summary>
    /// Checks and comparisons of strings.
    /// </summary>
    public static class StringExtensions
    {
        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// True when the string holds something other than white space.
        /// </summary>
        public static bool IsNotBlank(this string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
