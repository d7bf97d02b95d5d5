using System.ServiceModel;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Puts incidents read from an archive back into the incidents store.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(DlpIncidentArchivedHistoryRecord))]
    [ServiceKnownType(typeof(DlpIncidentStatusChangedHistoryRecord))]
    public interface IIncidentRestorerService<TIncident> where TIncident : DlpIncidentBase
    {
        /// <summary>
        /// Restores the incident unless the store holds it already; the result fails in that case.
        /// </summary>
        [OperationContract]
        IncidentRestoringResult RestoreIfNotExists(IncidentRecord<TIncident> incident);
    }
}
