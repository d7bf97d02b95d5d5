using System;
using System.Globalization;
using Common.Statistics;
using Configuration.SecurityForExchange.Statistics;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The file names of saved reports, the time frames they show and the checks of a quick report's settings.
    /// </summary>
    public sealed class ReportNamingTests
    {
        private static readonly DateTimeOffset Start = new DateTimeOffset(2020, 1, 1, 22, 30, 0, TimeSpan.FromHours(-3));

        [Fact]
        public void FileNameIsTheNameThenTheTimeThenTheExtension()
        {
            string name = new ReportFileNameGenerator().GenerateReportFileName("Report", new DateTimeOffset(2020, 1, 31, 13, 5, 9, TimeSpan.Zero), ".pdf");

            Assert.Equal("Report 2020-01-31 13-05-09.pdf", name);
        }

        [Fact]
        public void TimeFramesAreShownInUtcWithBothEndsIncluded()
        {
            var culture = CultureInfo.InvariantCulture;

            Assert.Equal("02 Jan 2020 (UTC)", PeriodFormattingUtility.GetTimeFrame(Start, ReportTimeFrameLength.Day, culture));
            Assert.Equal("02 Jan 2020 (UTC) - 08 Jan 2020 (UTC)", PeriodFormattingUtility.GetTimeFrame(Start, ReportTimeFrameLength.Week, culture));
            Assert.Equal("02 Jan 2020 (UTC) - 01 Feb 2020 (UTC)", PeriodFormattingUtility.GetTimeFrame(Start, ReportTimeFrameLength.Month, culture));
            Assert.Equal("02 janv. 2020 (UTC)", PeriodFormattingUtility.GetTimeFrame(Start, ReportTimeFrameLength.Day, new CultureInfo("fr-FR")));
        }

        [Fact]
        public void AnUnknownLengthIsRejected()
        {
            Assert.Throws<ArgumentException>(() => PeriodFormattingUtility.SelectWithLength((ReportTimeFrameLength)7, () => 1, () => 2, () => 3));
            Assert.Equal(2, PeriodFormattingUtility.SelectWithLength(ReportTimeFrameLength.Week, () => 1, () => 2, () => 3));
        }

        [Fact]
        public void QuickReportNeedsANameAndAStartNotAfterItsEnd()
        {
            var from = new DateTime(2020, 1, 1);

            Assert.Throws<ArgumentException>(() => NewSettings("", from, from));
            Assert.Throws<ArgumentException>(() => NewSettings(null, from, from));
            Assert.Throws<ArgumentException>(() => NewSettings("r", from, from.AddDays(-1)));
            Assert.Throws<ArgumentOutOfRangeException>(() => NewSettings("r", new DateTime(1601, 1, 1), from));
            Assert.Equal("r", NewSettings("r", from, from).Name);
        }

        private static QuickReportSettings NewSettings(string name, DateTime from, DateTime to)
        {
            return new QuickReportSettings(name, default(ReportType), default(ReportDetalization), from, to, 0L, default(ReportArea));
        }
    }
}
