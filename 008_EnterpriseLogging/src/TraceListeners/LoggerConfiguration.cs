namespace Enterprise.Logging.TraceListeners
{
    using Enterprise.Common;

    /// <summary>
    /// Where and how a configurable log writes its files: the fallback folder, the folder inside
    /// the configured logs folder, and the file naming and rolling of FileRollingLoggerConfiguration.
    /// </summary>
    public class LoggerConfiguration
    {
        [NotNull]
        public string RelativeLogPath { get; set; }

        [NotNull]
        public string InnerLogFolderName { get; set; }

        [NotNull]
        public string LogNamePrefix { get; set; }

        [NotNull]
        public string LogExtensionWithDot { get; set; }

        public bool IsRollByTimeActivated { get; set; }

        public int TimeRollIntervalInDays { get; set; }
    }
}
