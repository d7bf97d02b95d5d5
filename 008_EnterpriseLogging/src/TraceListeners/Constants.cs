namespace Enterprise.Logging.TraceListeners
{
    using System.Text;

    /// <summary>
    /// Shared settings for trace listener files.
    /// </summary>
    public static class Constants
    {
        public const string ZipExtension = ".zip";
        public const int MaxOpenAttempsCount = 10000;

        /// <summary>
        /// UTF-8 with a byte order mark, so that spreadsheet programs read the non-Latin captions and values.
        /// </summary>
        public static readonly Encoding CsvFileEncoding = new UTF8Encoding(true);
    }
}
