using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Local times of an <see cref="ICurrentTimeProvider"/>: UTC moved by the provider's offset.
    /// </summary>
    public static class CurrentTimeProviderExtensions
    {
        /// <summary>
        /// The local time of the provider at the given UTC moment, e.g. 10:00 UTC at offset +02:00 gives 12:00.
        /// </summary>
        public static DateTime ToLocalTime(this ICurrentTimeProvider currentTimeProvider, DateTime utcTime)
        {
            return DateTime.SpecifyKind(utcTime + currentTimeProvider.GetUtcOffset(), DateTimeKind.Local);
        }

        public static DateTime GetCurrentLocalTime(this ICurrentTimeProvider currentTimeProvider)
        {
            return currentTimeProvider.ToLocalTime(currentTimeProvider.GetCurrentUtcTime());
        }

        /// <summary>
        /// A time of this machine (a file's write time, for example) told in the provider's local time, so that it
        /// compares with <see cref="GetCurrentLocalTime"/>.
        /// </summary>
        public static DateTime ToInternalTime(this ICurrentTimeProvider currentTimeProvider, DateTime machineTime)
        {
            return machineTime.ToUniversalTime() + currentTimeProvider.GetUtcOffset();
        }
    }
}
