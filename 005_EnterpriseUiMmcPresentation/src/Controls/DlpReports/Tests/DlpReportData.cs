/*
 * Holds a DLP report's identifier, name and creation date, which are assigned only in the
 * constructor because the setters are private.
 */
using System;
using Enterprise.Common.Aspects;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Tests
{
    /// <summary>
    /// Serializable lets the runtime's serializers copy instances, including the backing fields of
    /// the auto-properties.
    /// </summary>
    [Serializable]
    [AutoToString]
    public sealed class DlpReportData
    {
        public DlpReportData(string reportId, string reportName, DateTime creationDate)
        {
            ReportId = reportId;
            ReportName = reportName;
            CreationDate = creationDate;
        }

        public string ReportId { get; private set; }

        public string ReportName { get; private set; }

        public DateTime CreationDate { get; private set; }
    }
}
