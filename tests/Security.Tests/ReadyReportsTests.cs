using System;
using System.Globalization;
using Enterprise.Common;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The console's list of ready reports: the period each report covers, shown as the days it holds in the time of
    /// the server that made it, and the order of periods.
    /// </summary>
    public sealed class ReadyReportsTests
    {
        [Fact]
        public void APeriodEndingAtMidnightIsShownUpToTheDayBeforeInTheTimeItWasMadeIn()
        {
            // A week made at UTC+01:00: local midnight of 1 March up to local midnight of 8 March.
            var report = CreateViewModel(new DateTime(2026, 2, 28, 23, 0, 0), new DateTime(2026, 3, 7, 23, 0, 0), 60);

            Assert.Equal(0, report.ReportPeriod.CompareTo(new DateTimePeriod(new DateTime(2026, 3, 1), new DateTime(2026, 3, 7))));
            Assert.Equal("03/01/2026 - 03/07/2026", report.FormattedReportPeriod);
        }

        [Fact]
        public void APeriodEndingDuringADayIsShownUpToThatDay()
        {
            var report = CreateViewModel(new DateTime(2026, 3, 1, 8, 0, 0), new DateTime(2026, 3, 7, 12, 30, 0), -120);

            Assert.Equal("03/01/2026 - 03/07/2026", report.FormattedReportPeriod);
            Assert.Equal(0, report.ReportPeriod.CompareTo(new DateTimePeriod(new DateTime(2026, 3, 1, 6, 0, 0), new DateTime(2026, 3, 7, 10, 30, 0))));
        }

        [Fact]
        public void PeriodsAreOrderedByStartAndThenByEnd()
        {
            var early = new DateTimePeriod(new DateTime(2026, 1, 1), new DateTime(2026, 1, 5));
            var earlyShorter = new DateTimePeriod(new DateTime(2026, 1, 1), new DateTime(2026, 1, 3));
            var late = new DateTimePeriod(new DateTime(2026, 1, 2), new DateTime(2026, 1, 2));

            Assert.Equal(1, early.CompareTo(earlyShorter));
            Assert.Equal(-1, earlyShorter.CompareTo(early));
            Assert.Equal(-1, early.CompareTo((object)late));
            Assert.Equal(0, late.CompareTo(new DateTimePeriod(new DateTime(2026, 1, 2), new DateTime(2026, 1, 2))));
            Assert.ThrowsAny<Exception>(() => early.CompareTo("2026-01-01"));
        }

        private static ReadyReportViewModel<Report> CreateViewModel(DateTime utcBeginning, DateTime utcEnding, int offsetInMinutes)
        {
            var report = new Report
            {
                Id = "1",
                ReportName = "Weekly",
                ReportPeriodBeginning = new Time { UtcTime = utcBeginning, LocalTimeOffsetInMinutes = offsetInMinutes },
                ReportPeriodEnding = new Time { UtcTime = utcEnding, LocalTimeOffsetInMinutes = offsetInMinutes },
            };
            return new ReadyReportViewModel<Report>(report, new Clock(), CultureInfo.InvariantCulture);
        }

        private sealed class Report : IReadyReport
        {
            public string Id { get; set; }
            public string ReportName { get; set; }
            public DateTime UtcCreationDate { get; set; }
            public IAdvancedDateTime ReportPeriodBeginning { get; set; }
            public IAdvancedDateTime ReportPeriodEnding { get; set; }
        }

        private sealed class Time : IAdvancedDateTime
        {
            public DateTime UtcTime { get; set; }
            public int LocalTimeOffsetInMinutes { get; set; }
        }

        private sealed class Clock : ICurrentTimeProvider
        {
            public DateTime GetCurrentUtcTime()
            {
                return new DateTime(2026, 3, 8, 12, 0, 0);
            }

            public TimeSpan GetUtcOffset()
            {
                return TimeSpan.Zero;
            }

            public TimeZoneInfo LocalTimeZoneInfo => TimeZoneInfo.Utc;
        }
    }
}
