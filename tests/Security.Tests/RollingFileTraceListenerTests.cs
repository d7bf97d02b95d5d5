/*
 * Checks IntervalRollingFileTraceListener, which writes log files named with a "product_" prefix
 * into a temporary folder. Its clock is a FixedClock that the tests move forward by hand, so
 * rolling by time needs no waiting. After writing, a test disposes the listener and then reads the
 * files back in ordinal order, the first file before the one it rolled into. The formatter writes
 * each message as it is, so every line of a file is either the header or a message.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Enterprise.Common.Logging;
using Enterprise.Logging.TraceListeners;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The rolling file log: a new file, with the header at its top, once the current one passes 100 MB or, when
    /// rolling by time is on, once the interval since it was opened has passed.
    /// </summary>
    public sealed class RollingFileTraceListenerTests : IDisposable
    {
        /// <summary>
        /// Written as the first line of every file the listener opens, including each file it rolls
        /// into.
        /// </summary>
        private const string Header = "product 1.0 log";

        /// <summary>
        /// The tests never create this folder. Dispose deletes it only if it exists.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "rolling-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The listener reads the time from this clock, and moving Now forward is what carries a
        /// test past the roll interval.
        /// </summary>
        private readonly FixedClock _time = new FixedClock(new DateTime(2021, 3, 5, 10, 0, 0, DateTimeKind.Utc));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public void FileRollsToTheNextNumberOnceItPassesOneHundredMegabytesAndEachFileStartsWithTheHeader()
        {
            string megabyte = new string('x', 1024 * 1024);
            using (IntervalRollingFileTraceListener listener = CreateListener(rollByTime: false))
            {
                // Exactly FileSizeLimitInMb one-megabyte messages, which together with the header
                // put the file just over the limit.
                for (int index = 0; index < FileRoller.FileSizeLimitInMb; index++)
                {
                    listener.Write(LogMessage.FromPlainText(megabyte));
                }
                // Passing the limit does not by itself open a new file.
                Assert.Single(LogFiles());

                // The next write finds the file over the limit and goes to a new file.
                listener.Write(LogMessage.FromPlainText("after the limit"));
            }

            string[] files = LogFiles();
            Assert.Equal(2, files.Length);
            // The rolled file takes the first file's name with "_1" added before the extension.
            Assert.Equal(Path.GetFileNameWithoutExtension(files[0]) + "_1", Path.GetFileNameWithoutExtension(files[1]));
            Assert.True(new FileInfo(files[0]).Length > FileRoller.FileSizeLimitInMb * 1024L * 1024L);
            Assert.Equal(Header, File.ReadLines(files[0]).First());
            Assert.Equal(new[] { Header, "after the limit" }, File.ReadAllLines(files[1]));
        }

        [Fact]
        public void WithRollingByTimeAFileIsKeptWithinTheIntervalAndANewOneIsOpenedAfterIt()
        {
            using (IntervalRollingFileTraceListener listener = CreateListener(rollByTime: true))
            {
                listener.Write(LogMessage.FromPlainText("first day"));
                // 23 hours is still within the one-day interval, so the file stays the same.
                _time.Now = _time.Now.AddHours(23);
                listener.Write(LogMessage.FromPlainText("same file"));
                Assert.Single(LogFiles());

                // 23 + 2 = 25 hours since the file was opened is past the one-day interval, so the
                // next write opens a new file.
                _time.Now = _time.Now.AddHours(2);
                listener.Write(LogMessage.FromPlainText("next day"));
            }

            string[] files = LogFiles();
            Assert.Equal(2, files.Length);
            Assert.Equal(new[] { Header, "first day", "same file" }, File.ReadAllLines(files[0]));
            Assert.Equal(new[] { Header, "next day" }, File.ReadAllLines(files[1]));
        }

        [Fact]
        public void WithoutRollingByTimeTheFileIsKeptAcrossDays()
        {
            using (IntervalRollingFileTraceListener listener = CreateListener(rollByTime: false))
            {
                listener.Write(LogMessage.FromPlainText("first day"));
                // Three days pass, but with rolling by time off only size can start a new file.
                _time.Now = _time.Now.AddDays(3);
                listener.Write(LogMessage.FromPlainText("three days later"));
            }

            Assert.Equal(new[] { Header, "first day", "three days later" }, File.ReadAllLines(LogFiles().Single()));
        }

        private IntervalRollingFileTraceListener CreateListener(bool rollByTime)
        {
            return new IntervalRollingFileTraceListener(
                new FileRollingLoggerConfiguration
                {
                    LogPath = _folder,
                    LogNamePrefix = "product_",
                    LogExtensionWithDot = ".log",
                    IsRollByTimeActivated = rollByTime,
                    TimeRollIntervalInDays = 1
                },
                Header,
                new WritingOnlyMessageFormatter(),
                _time,
                new UTF8Encoding(false),
                new IgnoringLogger());
        }

        private string[] LogFiles()
        {
            // Ordinal order puts "x.log" before "x_1.log", because '.' sorts below '_', so the
            // original file comes first.
            return Directory.GetFiles(_folder, "*.log").OrderBy(path => path, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Takes the listener's own diagnostic messages and drops them.
        /// </summary>
        private sealed class IgnoringLogger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
