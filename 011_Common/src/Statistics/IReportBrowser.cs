/*
 * WCF contract that fetches a report body as a string or removes the report, both by report id.
 */
using System.ServiceModel;

namespace Common.Statistics
{
    [ServiceContract]
    public interface IReportBrowser
    {
        [OperationContract]
        string GetReportBody(string reportId);

        [OperationContract]
        void Remove(string reportId);
    }
}
