using System;

namespace Enterprise.Common
{
    /// <summary>
    /// Local times of a <see cref="ICurrentTimeProvider"/>: its UTC time moved by its offset.
    /// </summary>
    public static class CurrentTimeProviderExtensions
    {
        public static DateTime GetCurrentLocalTime(this ICurrentTimeProvider currentTimeProvider)
        {
            return currentTimeProvider.GetCurrentUtcTime() + currentTimeProvider.GetUtcOffset();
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
