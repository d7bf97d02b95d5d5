namespace Enterprise.Logging.TraceListeners
{
    using System.IO;
    using Enterprise.Common;
    using Enterprise.Common.Logging;

    public partial class IntervalRollingFileTraceListener
    {
        /// <summary>
        /// Creates the log folder when it is missing, so a folder that cannot be created fails
        /// here rather than on the first write. The header is written at the top of every file the
        /// roller opens.
        /// </summary>
        public IntervalRollingFileTraceListener(FileRollingLoggerConfiguration configuration, [CanBeNull] object header, ILogMessageFormatter formatter, IComponentLogger emergencyLogger, IFileRoller roller)
        {
            Directory.CreateDirectory(configuration.LogPath);
            _header = header;
            _formatter = formatter;
            _writerSync = new object();
            _roller = roller;
            _roller.AfterRoll += OnAfterRoll;
        }
    }
}
