/*
 * Stores a time zone as a serialized string. The manager converts between that subset and
 * TimeZoneInfo and hands out a current-time provider for a stored zone.
 */
using System;
using Enterprise.Common;

namespace Enterprise.Configuration.Subsets.Scheduling
{
    public interface ITimeZoneInfoSubset
    {
        String SerializedTimeZoneInfo { get; set; }
    }

    public interface ITimeZoneInfoSubsetManager
    {
        ITimeZoneInfoSubset GetTimeZoneSubset(TimeZoneInfo timeZoneInfo);
        TimeZoneInfo GetTimeZoneFromSubset(ITimeZoneInfoSubset timeZoneSubset);

        ICurrentTimeProvider GetTimeProviderForTimeZone(ITimeZoneInfoSubset timeZone);
    }
}
