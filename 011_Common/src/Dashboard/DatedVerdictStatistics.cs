/*
 * Pairs a date with one VerdictStatistics value for the dashboard.
 */
using System;
using PostSharp.Patterns.Contracts;

namespace Common.Dashboard
{
    public sealed class DatedVerdictStatistics
    {
        /// <summary>
        /// Starts Statistics with a fresh instance so the [Required] property is not null after
        /// default construction.
        /// </summary>
        public DatedVerdictStatistics()
        {
            this.Statistics = new VerdictStatistics();
        }

        public DatedVerdictStatistics(DateTime date, [Required] VerdictStatistics statistics)
        {
            this.Date = date;
            this.Statistics = statistics;
        }

        public DateTime Date { get; set; }

        [Required]
        public VerdictStatistics Statistics { get; set; }
    }
}
