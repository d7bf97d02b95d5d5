/*
 * WCF service contract that returns a process's consumed memory in whole megabytes.
 */
namespace Enterprise.Common.ProcessUtils
{
    using System.ServiceModel;

    [ServiceContract]
    public interface IProcessMemoryUsageProvider
    {
        [OperationContract]
        int GetConsumedMemorySizeInMegabytes();
    }
}
