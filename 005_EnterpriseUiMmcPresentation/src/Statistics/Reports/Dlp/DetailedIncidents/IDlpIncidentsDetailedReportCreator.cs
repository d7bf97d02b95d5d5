using System.ServiceModel;
using Enterprise.Common;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using static Enterprise.Ui.Mmc.Presentation.Validation.ReportPeriodValidator;

namespace Enterprise.Statistics.Reports.Dlp.DetailedIncidents
{
    /// <summary>
    /// The server's service that makes a detailed DLP incidents report at once from the given settings, for the given
    /// period, in the given time zone.
    /// </summary>
    [ServiceContract]
    public interface IDlpIncidentsDetailedReportCreator
    {
        [OperationContract]
        Report CreateReport(string reportName, SerializableSubsetStorage<IDlpIncidentsBasedReportSettings> reportSettings, ReportPeriod reportPeriod,
            SerializableTimeZoneInfo timeZone);
    }
}
