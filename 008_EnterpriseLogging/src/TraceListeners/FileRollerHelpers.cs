/*
 * Creates the next log file for a roller and turns a listener configuration into roller settings.
 * Open builds file names from the prefix, the timestamp and a sequence number. It skips names
 * whose file or .zip archive already exists, and it retries on file-access failures until a fixed
 * number of them has occurred.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using Enterprise.Common;
    using Enterprise.Common.Helpers;

    public static class FileRollerHelpers
    {
        private const int MaxNumberOfFileCreationAttempts = 10000;

        /// <summary>
        /// Copies each setting across. LogExtensionWithDot becomes LogExtension unchanged, so the
        /// dot stays part of the extension.
        /// </summary>
        public static FileRollerConfiguration MakeFileRollerConfiguration(this FileRollingLoggerConfiguration configuration)
        {
            return new FileRollerConfiguration
            {
                LogPath = configuration.LogPath,
                LogNamePrefix = configuration.LogNamePrefix,
                LogExtension = configuration.LogExtensionWithDot,
                IsRollByTimeActivated = configuration.IsRollByTimeActivated,
                TimeRollIntervalInDays = configuration.TimeRollIntervalInDays
            };
        }

        [CanBeNull]
        public static SizeCalculatingStreamWriter Open(string directory, string namingPrefix, string extension, DateTime timestamp, Encoding encoding)
        {
            int sequenceNumber = -1;
            int numberOfFailures = 0;
            do
            {
                sequenceNumber = sequenceNumber + 1;
                // The pattern formats the timestamp as yyyyddMM and then appends the suffix from
                // FormFilename. For example, prefix app with extension .log gives app, the eight
                // date digits and .log for sequence 0; sequence 2 gives the same name with _2
                // before .log.
                string filename = Path.Combine(directory, FormFilename(namingPrefix + "{0:yyyyddMM}{1}" + extension, timestamp, sequenceNumber));

                if (CheckFileOrArchiveAlreadyExists(filename))
                {
                    continue;
                }

                FileStream outputStream;
                try
                {
                    // CreateNew fails if the file appeared after the existence check.
                    // FileShare.Read lets other processes read the log while it is being written.
                    outputStream = File.Open(filename, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
                }
                catch (Exception exception)
                {
                    if (!ExceptionHandling.IsFileAccessException(exception))
                    {
                        throw;
                    }

                    // A continue inside a do-while jumps to the loop condition, so the loop stops
                    // once the failure count reaches the limit.
                    numberOfFailures++;
                    continue;
                }

                return new SizeCalculatingStreamWriter(outputStream, encoding, timestamp);
            } while (numberOfFailures < MaxNumberOfFileCreationAttempts);

            throw new FileRollerException(string.Format("Unable to create a new file in folder {0} after {1} attempts", directory, MaxNumberOfFileCreationAttempts));
        }

        private static bool CheckFileOrArchiveAlreadyExists(string filename)
        {
            return File.Exists(filename) || File.Exists(filename + ".zip");
        }

        private static string FormFilename(string namingPattern, DateTime timestamp, int sequenceNumber)
        {
            // Sequence number 0 adds no suffix, so the first file for a timestamp gets the plain
            // name.
            return string.Format(CultureInfo.InvariantCulture, namingPattern, timestamp, sequenceNumber == 0 ? string.Empty : "_" + sequenceNumber);
        }
    }

    /// <summary>
    /// Listener-level settings; MakeFileRollerConfiguration turns them into a
    /// FileRollerConfiguration.
    /// </summary>
    public class FileRollingLoggerConfiguration
    {
        [NotNull]
        public string LogNamePrefix { set; get; }

        [NotNull]
        public string LogExtensionWithDot { set; get; }

        [NotNull]
        public string LogPath { set; get; }

        public bool IsRollByTimeActivated { set; get; }

        public int TimeRollIntervalInDays { set; get; }
    }
}
