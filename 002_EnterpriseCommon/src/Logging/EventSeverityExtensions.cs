namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Comparisons of severities, in the order of <see cref="EventSeverity"/>.
    /// </summary>
    public static class EventSeverityExtensions
    {
        /// <summary>
        /// True when <paramref name="severity"/> is <paramref name="threshold"/> or more severe.
        /// </summary>
        public static bool IsSeverityHigherOrEqual(this EventSeverity severity, EventSeverity threshold)
        {
            return severity >= threshold;
        }
    }
}
