/*
 * WCF contract with two parameterless dashboard queries, one returning DashboardData and one
 * returning DashboardBriefData.
 */
using System.ServiceModel;

namespace Common.Dashboard
{
    [ServiceContract]
    public interface IDashboardDataProvider
    {
        [OperationContract]
        DashboardData ProvideData();
        
        [OperationContract]
        DashboardBriefData ProvideBriefData();
    }
}
