using System.Collections.Generic;
using System.ServiceModel;

namespace Enterprise.Statistics.Reports
{
    /// <summary>
    /// The server's service that deletes ready reports.
    /// </summary>
    [ServiceContract]
    public interface IReportDeleter
    {
        [OperationContract]
        void Delete(IEnumerable<string> reportIds);
    }
}
