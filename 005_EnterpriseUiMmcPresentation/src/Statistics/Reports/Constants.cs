using System.Text;

namespace Enterprise.Statistics.Reports
{
    /// <summary>
    /// Shared settings of the report files.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// UTF-8 with a byte order mark, so that a browser reads a saved report's non-Latin text without being told
        /// the encoding.
        /// </summary>
        public static readonly Encoding HtmlReportEncoding = new UTF8Encoding(true);
    }
}
