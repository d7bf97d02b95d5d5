/*
 * Immutable snapshot of DLP incident counters: total, opened, filtered and the highest incident
 * id.
 */
namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public struct DlpIncidentCounts
    {
        /// <summary>
        /// Chains to this(), because a struct constructor must have its auto-properties assigned
        /// before it can set them through their setters.
        /// </summary>
        public DlpIncidentCounts(uint totalIncidents, uint openedIncidents, uint filteredIncidents, uint maxIncidentId)
            :
            this()
        {
            TotalIncidents = totalIncidents;
            OpenedIncidents = openedIncidents;
            FilteredIncidents = filteredIncidents;
            MaxIncidentId = maxIncidentId;
        }

        public uint TotalIncidents { get; private set; }

        public uint OpenedIncidents { get; private set; }

        public uint FilteredIncidents { get; private set; }

        public uint MaxIncidentId { get; private set; }
    }
}
