using Enterprise.Common.Localizing;

namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// The history entry of an incident given a new status, with the comment of whoever gave it.
    /// </summary>
    public sealed class DlpIncidentStatusChangedHistoryRecord : DlpIncidentHistoryRecordBase
    {
        public DlpIncidentStatus Status { get; set; }

        public override string GetBody(IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString_DlpIncidents_StatusChangedHistoryRecordBody(EnumValueLocalizer.GetLocalizedValue(Status, resourceProvider));
        }
    }
}
