using System;
using System.IO;
using System.Linq;

namespace Enterprise.Ui.Mmc.Presentation.Model
{
    /// <summary>
    /// Names of the files into which ready reports are saved.
    /// </summary>
    public static class ReportFileNameBuilder
    {
        /// <summary>
        /// The report's name followed by its local creation time, e.g. "Weekly 2024-03-01 09-30-00".
        /// </summary>
        public static string BuildReportNameWithTimeStamp(string reportName, DateTime localCreationTime, IFormatProvider formatProvider)
        {
            return string.Format(formatProvider, "{0} {1}", reportName, localCreationTime.ToString("yyyy-MM-dd HH-mm-ss", formatProvider));
        }

        /// <summary>
        /// The file name of a report name: characters that a file name cannot hold become '_', and the extension
        /// follows.
        /// </summary>
        public static string BuildFileName(string reportName, string extension)
        {
            char[] invalidCharacters = Path.GetInvalidFileNameChars();
            return new string(reportName.Select(character => invalidCharacters.Contains(character) ? '_' : character).ToArray()) + extension;
        }
    }
}
