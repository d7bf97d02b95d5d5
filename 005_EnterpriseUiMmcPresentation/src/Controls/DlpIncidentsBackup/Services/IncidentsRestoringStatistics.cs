/*
 * Restore statistics layered on IncidentProcessingBase. They hold a total incident count, which is
 * replaced on each SetTotalIncidentsCount call, and a counter that grows by one for every incident
 * skipped because it was already restored.
 */
using Enterprise.Common.Logging;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
    public sealed class IncidentsRestoringStatistics : IncidentProcessingBase
    {
        public IncidentsRestoringStatistics(IComponentLogger logger) : base(logger)
        {
        }

        public uint TotalIncidentsCount { get; private set; }

        public uint SkippedPreviouslyRestoredCount { get; private set; }

        internal void SetTotalIncidentsCount(uint totalIncidentsCount)
        {
            TotalIncidentsCount = totalIncidentsCount;
        }

        internal void CountPreviouslyRestoredIncident()
        {
            SkippedPreviouslyRestoredCount++;
        }
    }
}
