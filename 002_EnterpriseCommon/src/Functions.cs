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
    }
}
