using System.ServiceModel;

namespace Enterprise.Automation.TestFacades.Dlp
{
    /// <summary>
    /// The autotests' facade over the store of DLP incidents.
    /// </summary>
    [ServiceContract]
    public interface IDlpIncidentsStorageTestFacade
    {
        /// <summary>
        /// Deletes every incident in the store.
        /// </summary>
        [OperationContract]
        void DeleteIncidents();
    }
}
