using System;

namespace Enterprise.Common
{
    /// <summary>
    /// The time of another provider, told as local time in the given time zone.
    /// </summary>
    public sealed class ChangingTimeZoneCurrentTimeProviderDecorator : ICurrentTimeProvider
    {
        private readonly ICurrentTimeProvider _currentTimeProvider;
        private readonly TimeZoneInfo _timeZone;

        public ChangingTimeZoneCurrentTimeProviderDecorator(ICurrentTimeProvider currentTimeProvider, TimeZoneInfo timeZone)
        {
            _currentTimeProvider = currentTimeProvider;
            _timeZone = timeZone;
        }

        public DateTime GetCurrentUtcTime()
        {
            return _currentTimeProvider.GetCurrentUtcTime();
        }

        /// <summary>
        /// The zone's offset at the current moment, so daylight saving time is taken into account.
        /// </summary>
        public TimeSpan GetUtcOffset()
        {
            return _timeZone.GetUtcOffset(_currentTimeProvider.GetCurrentUtcTime());
        }

        public TimeZoneInfo LocalTimeZoneInfo
        {
            get { return _timeZone; }
        }
    }
}
