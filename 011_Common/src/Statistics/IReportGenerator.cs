/*
 * WCF operation that builds a report from QuickReportSettings and returns it as a string.
 */
using System.ServiceModel;

namespace Common.Statistics
{
    [ServiceContract]
    public interface IReportGenerator
    {
        [OperationContract]
        string Build(QuickReportSettings settings);
    }
}
