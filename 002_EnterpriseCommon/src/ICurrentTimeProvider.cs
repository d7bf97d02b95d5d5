using System;

namespace Enterprise.Common
{
    /// <summary>
    /// The current time, and the offset of the local time from UTC.
    /// </summary>
    public interface ICurrentTimeProvider
    {
        DateTime GetCurrentUtcTime();

        TimeSpan GetUtcOffset();

        TimeZoneInfo LocalTimeZoneInfo { get; }
    }
}
