using Enterprise.Ui.Mmc.FileStorage;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
    /// <summary>
    /// The object attached to a mail DLP incident: the message, stored under the incident's metadata and saved as
    /// &lt;incident number&gt;.eml. The store does not give its size with the incident.
    /// </summary>
    public sealed class DlpIncidentAttachedMessage : IStorageItemModel
    {
        public DlpIncidentAttachedMessage(int metadataId, int incidentDisplayId)
        {
            MetadataId = metadataId;
            FileName = incidentDisplayId + ".eml";
        }

        public string FileName { get; private set; }

        public long FileSize { get; set; }

        public int MetadataId { get; private set; }
    }
}
