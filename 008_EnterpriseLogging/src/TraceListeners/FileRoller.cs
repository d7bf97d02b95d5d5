/*
 * Keeps one open log file per roller and replaces it with a new file when the file passes the size
 * limit or, when enabled, when it is older than the configured number of days. RollIfNecessary is
 * the entry point for every write: it opens the first file lazily, checks both roll conditions
 * against the current local time and returns the writer to use. Each new file is opened through
 * FileRollerHelpers.Open and announced through AfterRoll, so subscribers can write into it before
 * any log line.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System;
    using System.IO;
    using System.Text;
    using Enterprise.Common;
    using Enterprise.Common.IO;
    using Enterprise.Common.Utilities;

    /// <summary>
    /// Maintains a log file able to keep a maximum of 100 MB of data. Once this limit is reached, a new file is created.
    /// </summary>
    public class FileRoller : IFileRoller
    {
        /// <summary>
        /// Starts with Actions.DoNothing attached, so raising the event needs no null check.
        /// </summary>
        public event Action<TextWriter> AfterRoll = Actions.DoNothing;

        public FileRoller(FileRollerConfiguration configuration, ICurrentTimeProvider currentTimeProvider, Encoding fileEncoding)
        {
            _encoding = fileEncoding;
            _configuration = configuration;
            _currentTimeProvider = currentTimeProvider;
            _absolutePath = configuration.LogPath;
        }

        /// <summary>
        /// Null until the first RollIfNecessary call opens a file.
        /// </summary>
        [CanBeNull]
        public StreamWriter Writer
        {
            get { return _sizeCalculatingStreamWriter; }
        }

        /// <summary>
        /// The first call always opens a file; later calls roll only when a check says so. For
        /// example, with TimeRollIntervalInDays set to 1, a file created at 10:00 rolls on the
        /// first call after 10:00 the next day.
        /// </summary>
        [NotNull]
        public StreamWriter RollIfNecessary()
        {
            DateTime timestamp = _currentTimeProvider.GetCurrentLocalTime();
            if (_sizeCalculatingStreamWriter == null)
            {
                PerformRoll(timestamp);
                return _sizeCalculatingStreamWriter;
            }

            if (CheckIsSizeRollNecessary() || CheckIsTimeRollNecessary(timestamp))
            {
                PerformRoll(timestamp);
            }

            return _sizeCalculatingStreamWriter;
        }

        public void Dispose()
        {
            Writer?.Dispose();
        }

        private void OnAfterRoll(TextWriter textWriter)
        {
            AfterRoll(textWriter);
        }

        /// <summary>
        /// Closes the old writer before opening the next file, then raises AfterRoll with the new
        /// writer.
        /// </summary>
        private void PerformRoll(DateTime timestamp)
        {
            _sizeCalculatingStreamWriter?.Close();
            _sizeCalculatingStreamWriter = FileRollerHelpers.Open(_absolutePath, _configuration.LogNamePrefix, _configuration.LogExtension, timestamp, _encoding);
            OnAfterRoll(_sizeCalculatingStreamWriter);
        }

        private bool CheckIsTimeRollNecessary(DateTime now)
        {
            // Adds the interval to the writer's creation time, which is the timestamp passed to
            // Open, and compares the result with now.
            return _configuration.IsRollByTimeActivated && _sizeCalculatingStreamWriter.CreationTime.AddDays(_configuration.TimeRollIntervalInDays) < now;
        }

        private bool CheckIsSizeRollNecessary()
        {
            // The limit is checked before a write, so a file can pass it by the line that crosses
            // it before the next call rolls.
            return _sizeCalculatingStreamWriter.Size > BytesCalculator.ConvertMegabytesToBytes(FileSizeLimitInMb);
        }

        public const int FileSizeLimitInMb = 100;

        private SizeCalculatingStreamWriter _sizeCalculatingStreamWriter;
        private readonly string _absolutePath;
        private readonly Encoding _encoding;
        private readonly FileRollerConfiguration _configuration;
        private readonly ICurrentTimeProvider _currentTimeProvider;
    }

    /// <summary>
    /// Settings the roller reads: folder, file name prefix, extension, and the time-roll switch
    /// with its interval in days.
    /// </summary>
    public class FileRollerConfiguration
    {
        [NotNull]
        public string LogPath { set; get; }

        [NotNull]
        public string LogNamePrefix { get; set; }

        [NotNull]
        public string LogExtension { set; get; }

        public bool IsRollByTimeActivated { get; set; }

        public int TimeRollIntervalInDays { get; set; }
    }

    /// <summary>
    /// Thrown when no new log file can be created; ConfigurableRollingFileTraceListener treats it
    /// as a reason to use its fallback path.
    /// </summary>
    public class FileRollerException : ApplicationException
    {
        public FileRollerException(string message)
            : base(message)
        {
        }
    }
}
