using System;
using Enterprise.Common.Logging.ExecutionContext;

namespace Enterprise.Common
{
    /// <summary>
    /// The product's clock. It runs with the machine's clock and its local time zone; only the reactive tests'
    /// container, which is not in the product, drives it by hand in their execution contexts.
    /// </summary>
    public sealed class ExecutionContextAwareManualDrivenCurrentTimeProvider : ICurrentTimeProvider
    {
        public ExecutionContextAwareManualDrivenCurrentTimeProvider(IExecutionContextManager executionContextManager)
        {
            Guard.CheckNotNull("executionContextManager", executionContextManager);
        }

        public DateTime GetCurrentUtcTime()
        {
            return DateTime.UtcNow;
        }

        /// <summary>
        /// The local time zone's offset at the current moment, so daylight saving time is taken into account.
        /// </summary>
        public TimeSpan GetUtcOffset()
        {
            return TimeZoneInfo.Local.GetUtcOffset(GetCurrentUtcTime());
        }

        public TimeZoneInfo LocalTimeZoneInfo
        {
            get { return TimeZoneInfo.Local; }
        }
    }
}
