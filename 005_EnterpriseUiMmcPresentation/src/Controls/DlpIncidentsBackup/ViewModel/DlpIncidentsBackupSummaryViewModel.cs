/*
 * Backs the final wizard page that summarises an incident backup. The constructor subscribes to
 * the archiver's OperationCompleted event, whose handler stores the statistics, and every display
 * property reads from that stored object. Counts are formatted with the injected format provider
 * and placed into localized strings, and the boolean flags let the view show a part only when its
 * count or message is non-empty.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel
{
    public sealed class DlpIncidentsBackupSummaryViewModel : PageViewModel
    {
        private readonly IFormatProvider _formatProvider;
        private readonly IResourceProvider _resourceProvider;

        /// <summary>
        /// Assigned only by OnOperationCompleted; the properties read it without a check, so they
        /// rely on completion having been reported before the view reads them.
        /// </summary>
        private IncidentsBackupStatistics _statistics;

        public DlpIncidentsBackupSummaryViewModel(
            IIncidentsArchiver incidentsArchiver,
            IResourceProvider resourceProvider,
            IFormatProvider formatProvider)
        {
            _resourceProvider = resourceProvider;
            _formatProvider = formatProvider;

            incidentsArchiver.OperationCompleted += Weak.Action<IncidentsBackupStatistics>(OnOperationCompleted);
        }

        public override bool IsBackEnabled
        {
            get { return false; }
        }

        public override bool IsCancelEnabled
        {
            get { return false; }
        }

        public bool IsBackupNotEmpty
        {
            // False when the backup processed zero incidents, for example a run that reports 0
            // processed of 5 to archive.
            get { return _statistics.ProcessedIncidentsCount != 0; }
        }

        public string OveralSuccessFormatted
        {
            get 
            {
                return _resourceProvider.GetString_DlpIncidentBackup_OveralSuccessfullyBackedUp(
                        _statistics.ProcessedIncidentsCount.ToString(_formatProvider), 
                        _statistics.TotalIncidentsToArchiveCount.ToString(_formatProvider));
            }
        }

        public string FailedToProcessIncidentsCountFormatted
        {
            get 
            {
                return _resourceProvider.GetString_DlpIncidentBackup_FailedToProcessIncidentsCount(
                        _statistics.FailedToProcessIncidentsCount.ToString(_formatProvider));
            }
        }

        public bool AreFailedToProcessIncidentsExist
        {
            get { return _statistics.FailedToProcessIncidentsCount != 0; }
        }

        public bool HasErrors
        {
            // True when ErrorMessage holds any non-whitespace text.
            get { return !Errors.IsNullOrWhiteSpace(); }
        }

        public string Errors
        {
            get { return _statistics.ErrorMessage; }
        }

        private void OnOperationCompleted(IncidentsBackupStatistics statistics)
        {
            // No change notification is raised here, so bound properties pick up the new
            // statistics only when they are next read.
            _statistics = statistics;
        }
    }
}
