using System;

namespace Common.Statistics
{
    /// <summary>
    /// Common checks used from report generators.
    /// </summary>
    public static class ReportGeneratorChecks
    {
        /// <summary>
        /// Minimum security report time frame start. If the report time frame start is earlier than this value,
        /// then something is misconfigured.
        /// </summary>
        static readonly DateTimeOffset MinimumFileDateTime = DateTimeOffset.FromFileTime(0L);

        /// <summary>
        /// Checks that report generation time frame start is later than the minimum file datetime value.
        /// </summary>
        /// <param name="reportGenerationTimeFrameStart">Report generation time frame start.</param>
        /// <returns>True, if report generation time frame start has valid date time value, false otherwise.</returns>
        public static bool IsStartTimeValid(DateTimeOffset reportGenerationTimeFrameStart)
        {
            // The comparison is strict, so a start exactly equal to the minimum counts as invalid.
            bool isValidTimeFrameStart = reportGenerationTimeFrameStart > MinimumFileDateTime;
            return isValidTimeFrameStart;
        }
    }
}
