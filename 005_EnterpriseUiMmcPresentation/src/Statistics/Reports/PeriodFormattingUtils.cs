using System;

namespace Enterprise.Statistics.Reports
{
    /// <summary>
    /// Shows report periods as the days they cover.
    /// </summary>
    public static class PeriodFormattingUtils
    {
        /// <summary>
        /// A period that ends at midnight does not hold that day: its end is shown as the day before.
        /// </summary>
        public static DateTime TrimPeriodEndDate(this DateTime periodEndDate)
        {
            return periodEndDate.TimeOfDay == TimeSpan.Zero ? periodEndDate.AddDays(-1) : periodEndDate;
        }
    }
}
