using System.ServiceModel;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Deletes incidents from the incidents store.
    /// </summary>
    [ServiceContract]
    public interface IDlpIncidentDeleter
    {
        [OperationContract]
        void Delete(long incidentMetadataId);

        [OperationContract]
        void DeleteAllArchivedIncidents();
    }
}
