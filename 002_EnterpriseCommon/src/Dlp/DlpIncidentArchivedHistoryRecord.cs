using Enterprise.Common.Localizing;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// The history entry of an incident moved into a backup file.
    /// </summary>
    public sealed class DlpIncidentArchivedHistoryRecord : DlpIncidentHistoryRecordBase
    {
        public string ArchiveFilePath { get; set; }

        public override string GetBody(IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString_DlpIncidents_ArchivedHistoryRecordBody(ArchiveFilePath);
        }
    }
}
