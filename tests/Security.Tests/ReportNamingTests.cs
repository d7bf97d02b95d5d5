/*
 * Checks how saved reports are named, how a report's time frame is written, which quick report
 * settings are refused, and how ReportFileSaver writes ready reports to disk. Each test gets its
 * own empty temporary folder, which the constructor creates and Dispose deletes with everything in
 * it. The saver tests build a ReportFileSaver whose services are all one ConsoleServices object.
 * That object reads and writes this test's fields: it takes report bodies from _bodies, records
 * the file name and filter it was offered, and collects every message meant for the user in
 * _shown. The tests then assert on those fields and on the files left in the folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Common.Statistics;
using Configuration.SecurityForExchange.Statistics;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Statistics.Reports;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Model;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The file names of saved reports, the time frames they show and the checks of a quick report's settings; the
    /// console's saving of ready reports to files.
    /// </summary>
    public sealed class ReportNamingTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives every test its own folder, so two reports written by
        /// different tests never clash.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Report bodies by report id. An id left out makes GetReportBody throw a FaultException,
        /// which is how a test sets up a failure to save.
        /// </summary>
        private readonly Dictionary<string, string> _bodies = new Dictionary<string, string>();
        /// <summary>
        /// Every message passed to ShowError, Warn or Inform, in the order the saver raised them.
        /// </summary>
        private readonly List<string> _shown = new List<string>();
        /// <summary>
        /// Set only by RequestFilePath: the file name the saver proposed and the filter it gave.
        /// </summary>
        private string _suggestedFile;
        private string _filter;

        public ReportNamingTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// 22:30 at UTC-3 is 01:30 UTC on 2 January, so every time frame in the UTC test starts on
        /// 02 Jan 2020, not on 1 January.
        /// </summary>
        private static readonly DateTimeOffset Start = new DateTimeOffset(2020, 1, 1, 22, 30, 0, TimeSpan.FromHours(-3));

        [Fact]
        public void FileNameIsTheNameThenTheTimeThenTheExtension()
        {
            // The date is written yyyy-MM-dd and the time with hyphens, so 13:05:09 becomes
            // 13-05-09. A space joins the parts, and the extension is added with its own dot.
            string name = new ReportFileNameGenerator().GenerateReportFileName("Report", new DateTimeOffset(2020, 1, 31, 13, 5, 9, TimeSpan.Zero), ".pdf");

            Assert.Equal("Report 2020-01-31 13-05-09.pdf", name);
        }

        [Fact]
        public void TimeFramesAreShownInUtcWithBothEndsIncluded()
        {
            var culture = CultureInfo.InvariantCulture;

            // A day shows one date and no range.
            Assert.Equal("02 Jan 2020 (UTC)", PeriodFormattingUtility.GetTimeFrame(Start, ReportTimeFrameLength.Day, culture));
            // Both ends are included, so a week starting 02 Jan ends 08 Jan (2 + 6), not on the
            // 9th.
            Assert.Equal("02 Jan 2020 (UTC) - 08 Jan 2020 (UTC)", PeriodFormattingUtility.GetTimeFrame(Start, ReportTimeFrameLength.Week, culture));
            // A month from 02 Jan runs 31 days, ending on 01 Feb inclusive.
            Assert.Equal("02 Jan 2020 (UTC) - 01 Feb 2020 (UTC)", PeriodFormattingUtility.GetTimeFrame(Start, ReportTimeFrameLength.Month, culture));
            // The month abbreviation comes from the given culture, while the frame stays in UTC.
            Assert.Equal("02 janv. 2020 (UTC)", PeriodFormattingUtility.GetTimeFrame(Start, ReportTimeFrameLength.Day, new CultureInfo("fr-FR")));
        }

        [Fact]
        public void AnUnknownLengthIsRejected()
        {
            // A value outside the defined lengths throws rather than falling back to one of the
            // three choices.
            Assert.Throws<ArgumentException>(() => PeriodFormattingUtility.SelectWithLength((ReportTimeFrameLength)7, () => 1, () => 2, () => 3));
            // Week picks the second delegate, so its result of 2 is returned.
            Assert.Equal(2, PeriodFormattingUtility.SelectWithLength(ReportTimeFrameLength.Week, () => 1, () => 2, () => 3));
        }

        [Fact]
        public void QuickReportNeedsANameAndAStartNotAfterItsEnd()
        {
            var from = new DateTime(2020, 1, 1);

            // An empty name and a null name both throw ArgumentException.
            Assert.Throws<ArgumentException>(() => NewSettings("", from, from));
            Assert.Throws<ArgumentException>(() => NewSettings(null, from, from));
            // An end one day before the start throws, while an equal start and end are accepted
            // below.
            Assert.Throws<ArgumentException>(() => NewSettings("r", from, from.AddDays(-1)));
            // This start date is refused with ArgumentOutOfRangeException, a more specific
            // exception than the other checks throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => NewSettings("r", new DateTime(1601, 1, 1), from));
            Assert.Equal("r", NewSettings("r", from, from).Name);
        }

        [Fact]
        public void OneReportIsSavedWhereTheUserSaysUnderItsNameAndLocalTimeAsUtf8WithAByteOrderMark()
        {
            // Non-ASCII text lets the round trip show that the encoding, and not only ASCII,
            // survives saving.
            _bodies["1"] = "<html>Отчёт</html>";

            CreateSaver().Save(new[] { new ReadyReport("1", "Weekly/DLP", new DateTime(2026, 3, 8, 10, 0, 0)) });

            // The slash in "Weekly/DLP" becomes an underscore. 10:00 UTC plus the three hours that
            // GetUtcOffset reports gives 13-00-00; LocalTimeZoneInfo is UTC and is not what sets
            // this time.
            Assert.Equal("Weekly_DLP 2026-03-08 13-00-00.html", _suggestedFile);
            // The filter is the description, then "|*", then the extension.
            Assert.Equal("HTML reports|*.html", _filter);
            byte[] saved = File.ReadAllBytes(Path.Combine(_folder, _suggestedFile));
            // EF BB BF is the UTF-8 byte order mark, so the file must start with it.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, saved.Take(3));
            // ReadAllText reads the byte order mark and leaves it out, so the text matches the
            // body exactly.
            Assert.Equal(_bodies["1"], File.ReadAllText(Path.Combine(_folder, _suggestedFile)));
        }

        [Fact]
        public void SeveralReportsGoIntoTheChosenFolderAndTwoOfTheSameNameAndTimeKeepBoth()
        {
            var created = new DateTime(2026, 3, 8, 10, 0, 0);
            _bodies["1"] = "first";
            _bodies["2"] = "second";

            // Both reports have the same name and creation time, so they produce the same file
            // name.
            CreateSaver().Save(new[] { new ReadyReport("1", "Daily", created), new ReadyReport("2", "Daily", created) });

            Assert.Equal("first", File.ReadAllText(Path.Combine(_folder, "Daily 2026-03-08 13-00-00.html")));
            // The second report keeps its content under the same name with " (2)" before the
            // extension, instead of overwriting the first.
            Assert.Equal("second", File.ReadAllText(Path.Combine(_folder, "Daily 2026-03-08 13-00-00 (2).html")));
            // A save that succeeds shows the user nothing.
            Assert.Empty(_shown);
        }

        [Fact]
        public void AServerFaultWhileSavingIsShownToTheUserAndTheRestIsSkipped()
        {
            _bodies["2"] = "second";

            // Report "1" has no body, so fetching it throws, and report "2" follows it in the
            // list.
            CreateSaver().Save(new[] { new ReadyReport("1", "Gone", DateTime.MinValue), new ReadyReport("2", "Kept", DateTime.MinValue) });

            // The "{0}" of the saving error text is filled with the HumanReadableException
            // message. There is exactly one message, not one per report.
            Assert.Equal(new[] { "text of Reports_SavingError: the report 1 is gone" }, _shown);
            // "Kept" has a body but is not written either, because the run stops at the first
            // fault.
            Assert.Empty(Directory.GetFiles(_folder));
        }

        [Fact]
        public void AReportFileThatAnotherProgramHoldsOpenIsNotSavedAndTheUserIsTold()
        {
            _bodies["1"] = "first";

            // FileShare.None on the exact name the saver will choose makes its write fail while
            // this handle is open. The save must therefore happen inside the using block.
            using (File.Open(Path.Combine(_folder, "Held 2026-03-08 13-00-00.html"), FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                CreateSaver().Save(new[] { new ReadyReport("1", "Held", new DateTime(2026, 3, 8, 10, 0, 0)) });
            }

            // Assert.Single also fails if the error was reported twice or not at all.
            Assert.StartsWith("text of Reports_SavingError: ", Assert.Single(_shown));
        }

        private static QuickReportSettings NewSettings(string name, DateTime from, DateTime to)
        {
            // Only the name and the dates are under test, so every other argument takes its
            // default.
            return new QuickReportSettings(name, default(ReportType), default(ReportDetalization), from, to, 0L, default(ReportArea));
        }

        private ReportFileSaver CreateSaver()
        {
            // One object fills all seven service parameters. Execute also hands that same object
            // to each operation as its IOperationTracker.
            var services = new ConsoleServices(this);
            return new ReportFileSaver(new ReportFileSaverParameters(services, services, services, services, services, services,
                services, CultureInfo.InvariantCulture, "HTML reports", ".html", Constants.HtmlReportEncoding));
        }

        /// <summary>
        /// The least an IReport needs: an id to fetch the body by, a name, and a creation time in
        /// UTC.
        /// </summary>
        private sealed class ReadyReport : IReport
        {
            public ReadyReport(string id, string name, DateTime utcCreationDate)
            {
                Id = id;
                ReportName = name;
                UtcCreationDate = utcCreationDate;
            }

            public string Id { get; set; }

            public string ReportName { get; set; }

            public DateTime UtcCreationDate { get; set; }
        }

        /// <summary>
        /// The console as the saver sees it: the user picks the test folder, operations run at once, the server gives
        /// the test's report bodies, and the local time is UTC+3.
        /// </summary>
        private sealed class ConsoleServices : ITrackableAsyncOperationPerformer, IResourceProvider, IReportDataProvider, IFilePathRequester,
            IUserFolderRequester, IUserNotifier, ICurrentTimeProvider, IOperationTracker
        {
            private readonly ReportNamingTests _tests;

            public ConsoleServices(ReportNamingTests tests)
            {
                _tests = tests;
            }

            public int TotalWork { get; set; }

            public int WorkProcessed { get; set; }

            public string CurrentStageCaption { get; set; }

            /// <summary>
            /// Always false, so a tracked operation is never cancelled partway.
            /// </summary>
            public bool ShouldStop => false;

            public TimeZoneInfo LocalTimeZoneInfo => TimeZoneInfo.Utc;

            /// <summary>
            /// Operation(this) returns a delegate that runs at once on the calling thread, so the
            /// saving has ended by the time Save returns and the test can assert straight away.
            /// </summary>
            public void Execute(AsyncOperation operation) => operation.Operation(this)();

            /// <summary>
            /// Only the saving error gets a "{0}" slot. Every other resource name comes back as
            /// "text of " plus the name.
            /// </summary>
            public string GetString(string name) => name == "Reports_SavingError" ? "text of Reports_SavingError: {0}" : "text of " + name;

            public string GetReportBody(string reportId)
            {
                if (!_tests._bodies.ContainsKey(reportId))
                {
                    // A typed FaultException carrying a HumanReadableException; its message
                    // reaches the user through the saving error text.
                    throw new FaultException<HumanReadableException>(new HumanReadableException("the report " + reportId + " is gone"));
                }

                return _tests._bodies[reportId];
            }

            /// <summary>
            /// Records what the saver proposed, then answers as if the user had accepted that name
            /// inside the test folder.
            /// </summary>
            public void RequestFilePath(string pathSuggestion, string filter, Action<string> filePathProvidedContinuation)
            {
                _tests._suggestedFile = pathSuggestion;
                _tests._filter = filter;
                filePathProvidedContinuation(Path.Combine(_tests._folder, pathSuggestion));
            }

            /// <summary>
            /// Always answers with the test folder; showNewFolderButton has no effect.
            /// </summary>
            public void RequestFolder(Action<string> folderProvidedContinuation, bool showNewFolderButton) => folderProvidedContinuation(_tests._folder);

            /// <summary>
            /// Errors, warnings and information all go into the same list, so a test sees them in
            /// the order they were raised.
            /// </summary>
            public void ShowError(string message) => _tests._shown.Add(message);

            public void Warn(string message) => _tests._shown.Add(message);

            public void Inform(string message) => _tests._shown.Add(message);

            public DateTime GetCurrentUtcTime() => DateTime.UtcNow;

            /// <summary>
            /// Three hours ahead of UTC; this offset is what turns 10:00 into 13-00-00 in the file
            /// names above.
            /// </summary>
            public TimeSpan GetUtcOffset() => TimeSpan.FromHours(3);
        }
    }
}
