using System.ServiceModel;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common.Dlp;

namespace Enterprise.Scanning.Dlp.Incidents
{
    /// <summary>
    /// Gives incidents a new status, with a comment in their history: the incidents of the ids, or all those of a
    /// filter.
    /// </summary>
    [ServiceContract]
    public interface IDlpIncidentsUpdater
    {
        [OperationContract]
        void UpdateIncidents(int[] metadataIds, DlpIncidentStatus status, string comment);

        [OperationContract]
        void UpdateAllIncidents(MetadataFilteringExpression filteringExpression, DlpIncidentStatus status, string comment);
    }
}
