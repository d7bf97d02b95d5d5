using System.ServiceModel;

namespace Enterprise.Statistics.Reports.Dlp
{
    /// <summary>
    /// The server's service that deletes ready DLP reports.
    /// </summary>
    [ServiceContract]
    public interface IDlpReadyReportDeleter : IReportDeleter
    {
    }
}
