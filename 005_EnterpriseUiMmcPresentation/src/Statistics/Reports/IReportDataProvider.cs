using System.ServiceModel;

namespace Enterprise.Statistics.Reports
{
    /// <summary>
    /// The server's service that gives the bodies of ready reports.
    /// </summary>
    [ServiceContract]
    public interface IReportDataProvider
    {
        [OperationContract]
        string GetReportBody(string reportId);
    }
}
