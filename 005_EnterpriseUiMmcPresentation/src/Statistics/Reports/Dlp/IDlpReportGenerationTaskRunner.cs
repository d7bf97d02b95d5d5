using System.ServiceModel;

namespace Enterprise.Statistics.Reports.Dlp
{
    /// <summary>
    /// The server's service that runs a DLP report task at once, stores the report and gives it back.
    /// </summary>
    [ServiceContract]
    public interface IDlpReportGenerationTaskRunner
    {
        [OperationContract]
        Report CreateAndStoreReport(string taskId);
    }
}
