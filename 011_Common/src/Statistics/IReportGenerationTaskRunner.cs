/*
 * WCF operation that runs a report generation task by id and returns a string.
 */
using System.ServiceModel;

namespace Common.Statistics
{
    [ServiceContract]
    public interface IReportGenerationTaskRunner
    {
        [OperationContract]
        string Run(string taskId);
    }
}
