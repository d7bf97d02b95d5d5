using Enterprise.Common;
using Enterprise.Common.Aop;
using System;
using System.Globalization;

namespace Common.Statistics
{
    /// <summary>
    /// Service, that helps to generate shortfilename for report.
    /// </summary>
    public sealed class ReportFileNameGenerator : IReportFileNameGenerator
    {
        /// <summary>
        /// Returns short file name for report.
        /// </summary>
        /// <param name="reportName">Report name.</param>
        /// <param name="reportTime">Report time.</param>
        /// <param name="extension">Extension to generate file with.</param>
        /// <returns>Short file name for report.</returns>
        public string GenerateReportFileName(string reportName, DateTimeOffset reportTime, [NotEmpty] string extension)
        {
            // The result is the report name, a space, the timestamp, then the extension joined on
            // with no separator, so the extension should carry its own dot. Example: "Report
            // 2020-01-31 13-05-09.pdf".
            string reportFileName = string.Format(CultureInfo.InvariantCulture, "{0} {1}{2}",
                reportName,
                reportTime.ToString("yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture),
                extension);
            return reportFileName;
        }
    }
}
