/*
 * Checks the CSV data logger. Each written item becomes one comma-separated row passed to the
 * sink. The header lines given at construction, followed by a captions line, are kept in Header
 * and are not sent to the sink. Columns come from the item type's public properties, and a type
 * that mixes [CsvColumn] and plain properties is refused. The last test routes rows through a
 * rolling file trace listener that was handed the same Header, so the file opens with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Logging;
using Enterprise.Logging.AdvancedProtection;
using Enterprise.Logging.CsvFileLogger;
using Enterprise.Logging.TraceListeners;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// CSV logs: the columns come from the item type's properties, ordered by [CsvColumn] or by name, and a file
    /// starts with the log headers and the column captions.
    /// </summary>
    public sealed class CsvLoggerTests
    {
        /// <summary>
        /// No property carries [CsvColumn], so the columns fall back to property-name order and the
        /// names serve as captions.
        /// </summary>
        public sealed class PlainItem
        {
            public string Zone { get; set; }

            public int Count { get; set; }

            public string Address { get; set; }
        }

        /// <summary>
        /// Only one of the two properties is marked, so constructing a logger for this type must
        /// throw.
        /// </summary>
        public sealed class MixedItem
        {
            [CsvColumn(SortOrder = 1)]
            public string Marked { get; set; }

            public string Unmarked { get; set; }
        }

        [Fact]
        public void AttributedColumnsFollowTheirSortOrderAndCaptionsAndCellsWithCommasOrQuotesAreQuoted()
        {
            var lines = new List<string>();
            // The sink is List.Add, so lines collects only data rows. The two strings become the
            // first lines of Header.
            var logger = new CsvDataLogger<AdvancedProtectionCsvLogEntry>(lines.Add, new[] { "Security 8.0", "server1" });

            // Properties left unset become empty cells, which is where the runs of commas in the
            // expected row come from.
            logger.Write(new AdvancedProtectionCsvLogEntry
            {
                UtcTime = "2021-03-05 10:00:00",
                EventType = "Старт продукта",
                EventResult = "Успешно",
                SettingChanged = "Exclusions: a,b",
                ThreatDescription = "the \"EICAR\" test"
            });

            Assert.Equal(
                "Security 8.0" + Environment.NewLine + "server1" + Environment.NewLine +
                "Время,Тип события,Результат события,Идентификатор субъекта,Пользователь,Изменение настройки,Дата выпуска баз,Режим AV проверки,Настройки AV проверки,Описание угрозы",
                logger.Header.ToString());
            // A cell holding a comma or a quote is wrapped in quotes, and each inner quote is
            // doubled, as around EICAR in the expected row.
            Assert.Equal(new[] { "2021-03-05 10:00:00,Старт продукта,Успешно,,,\"Exclusions: a,b\",,,,\"the \"\"EICAR\"\" test\"" }, lines);
        }

        [Fact]
        public void WithoutAttributesColumnsAreInNameOrderAndMixingAttributedAndPlainPropertiesIsRefused()
        {
            var lines = new List<string>();
            var logger = new CsvDataLogger<PlainItem>(lines.Add, Enumerable.Empty<object>());

            logger.Write(new PlainItem { Zone = "internal", Count = 3, Address = "10.0.0.1" });

            // Even with no header lines, Header has a line break before the captions. The int
            // Count is written as 3.
            Assert.EndsWith(Environment.NewLine + "Address,Count,Zone", logger.Header.ToString());
            Assert.Equal(new[] { "10.0.0.1,3,internal" }, lines);
            Assert.Throws<ContractViolationException>(() => new CsvDataLogger<MixedItem>(_ => { }, Enumerable.Empty<object>()));
        }

        [Fact]
        public void ACsvLogFileStartsWithTheHeadersAndCaptionsAndHoldsARowPerItem()
        {
            // A fresh folder for each run, removed recursively in finally even when an assertion
            // fails.
            string folder = Path.Combine(Path.GetTempPath(), "csv-" + Guid.NewGuid().ToString("N"));
            try
            {
                var rows = new CsvRows();
                // The listener gets rows.Logger.Header before any Logger exists. The fixed clock
                // keeps the run deterministic, so the assertion can expect a single audit_*.csv
                // file.
                var listener = new IntervalRollingFileTraceListener(
                    new FileRollingLoggerConfiguration { LogPath = folder, LogNamePrefix = "audit_", LogExtensionWithDot = ".csv" },
                    rows.Logger.Header, new WritingOnlyMessageFormatter(), new FixedClock(new DateTime(2021, 3, 5, 10, 0, 0, DateTimeKind.Utc)), Constants.CsvFileEncoding, new IgnoringLogger());
                using (var logger = new Logger(listener, true))
                {
                    // The CSV logger's sink reads Target on every write, so Target must be set
                    // before the first Write.
                    rows.Target = logger;
                    rows.Logger.Write(new PlainItem { Zone = "dmz", Count = 1, Address = "a" });
                    rows.Logger.Write(new PlainItem { Zone = "lan", Count = 2, Address = "b" });
                }

                // The file is read only after the using block has disposed the logger. Expected
                // order: header line, captions, then one row per item in write order.
                Assert.Equal(new[] { "log of the test", "Address,Count,Zone", "a,1,dmz", "b,2,lan" }, File.ReadAllLines(Directory.GetFiles(folder, "audit_*.csv").Single(), Constants.CsvFileEncoding));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private sealed class CsvRows
        {
            public CsvRows()
            {
                // Each row goes to Target as an informational entry. The lambda reads Target when
                // it runs, not when it is built, so Target can be assigned later.
                Logger = new CsvDataLogger<PlainItem>(row => Target.Write(row, EventSeverity.Information, "Kernel", 0), new[] { "log of the test" });
            }

            public CsvDataLogger<PlainItem> Logger { get; }

            public ILogger Target { get; set; }
        }

        /// <summary>
        /// Discards the listener's own diagnostics.
        /// </summary>
        private sealed class IgnoringLogger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
