using System;
using Enterprise.Common;

namespace Security.Tests
{
    /// <summary>
    /// A clock that stands at the time the test gives or sets, in UTC unless the test gives another offset from UTC.
    /// </summary>
    internal sealed class FixedClock : ICurrentTimeProvider
    {
        private readonly TimeSpan _utcOffset;

        public FixedClock(DateTime now, TimeSpan utcOffset = default(TimeSpan))
        {
            Now = now;
            _utcOffset = utcOffset;
        }

        public DateTime Now { get; set; }

        public DateTime GetCurrentUtcTime() => Now;

        public TimeSpan GetUtcOffset() => _utcOffset;

        public TimeZoneInfo LocalTimeZoneInfo =>
            _utcOffset == TimeSpan.Zero ? TimeZoneInfo.Utc : TimeZoneInfo.CreateCustomTimeZone("Test", _utcOffset, "Test", "Test");
    }
}
