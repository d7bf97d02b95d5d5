using System;
using System.Globalization;

namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// Times as the audit log writes them: UTC, to the second, in the invariant culture.
    /// </summary>
    public static class TimeFormattingUtils
    {
        public const string UtcTimeFormat = "yyyy-MM-dd HH:mm:ss";

        public static string FormatUtcTime(DateTime utcTime)
        {
            return utcTime.ToString(UtcTimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The time as a long date and time (the full pattern) of the format provider.
        /// </summary>
        public static string ToLongDateTime(this DateTime dateTime, IFormatProvider formatProvider)
        {
            return dateTime.ToString("F", formatProvider);
        }

        /// <summary>
        /// The current UTC time of the provider, formatted.
        /// </summary>
        public static string GetIncidentUtcTime(ICurrentTimeProvider currentTimeProvider)
        {
            return FormatUtcTime(currentTimeProvider.GetCurrentUtcTime());
        }
    }
}
