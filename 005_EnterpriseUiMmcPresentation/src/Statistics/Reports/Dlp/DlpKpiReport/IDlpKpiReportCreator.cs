using System.ServiceModel;
using Enterprise.Common;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using static Enterprise.Ui.Mmc.Presentation.Validation.ReportPeriodValidator;

namespace Enterprise.Statistics.Reports.Dlp.DlpKpiReport
{
    /// <summary>
    /// The server's service that makes a DLP KPI report at once from the given settings, for the given
    /// period, in the given time zone.
    /// </summary>
    [ServiceContract]
    public interface IDlpKpiReportCreator
    {
        [OperationContract]
        Report CreateReport(string reportName, SerializableSubsetStorage<ICommonDlpReportSettings> reportSettings, ReportPeriod reportPeriod,
            SerializableTimeZoneInfo timeZone);
    }
}
