namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Deletes incidents from the incidents store.
    /// </summary>
    public interface IDlpIncidentDeleter
    {
        void Delete(long incidentMetadataId);

        void DeleteAllArchivedIncidents();
    }
}
