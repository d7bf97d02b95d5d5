/*
 * Builds incident history records, each stamped with the provider's current UTC time when it is
 * made, and returns them as the base type that DlpIncidentBase.UpdateHistoryList accepts.
 */
namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Makes the history entries of incidents, dated now (UTC).
    /// </summary>
    public class DlpIncidentHistoryRecordFactory
    {
        /// <summary>
        /// The provider is asked once per record, so two records made in a row may carry different
        /// times.
        /// </summary>
        private readonly ICurrentTimeProvider _currentTimeProvider;

        public DlpIncidentHistoryRecordFactory(ICurrentTimeProvider currentTimeProvider)
        {
            _currentTimeProvider = currentTimeProvider;
        }

        public DlpIncidentHistoryRecordBase CreateIncidentArchivedHistoryRecord(string author, string archiveFilePath)
        {
            // The archive path is stored as given; nothing here checks it.
            return new DlpIncidentArchivedHistoryRecord
            {
                DateTime = _currentTimeProvider.GetCurrentUtcTime(),
                Author = author,
                ArchiveFilePath = archiveFilePath
            };
        }

        public DlpIncidentHistoryRecordBase CreateIncidentStatusChangedHistoryRecord(string author, DlpIncidentStatus status, string comment)
        {
            // The comment is stored as given, null included.
            return new DlpIncidentStatusChangedHistoryRecord
            {
                DateTime = _currentTimeProvider.GetCurrentUtcTime(),
                Author = author,
                Status = status,
                Comment = comment
            };
        }
    }
}
