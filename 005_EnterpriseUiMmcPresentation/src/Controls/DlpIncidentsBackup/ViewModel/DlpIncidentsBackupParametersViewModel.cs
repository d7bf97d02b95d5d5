/*
 * Backs the parameters page of the incident backup wizard: the constructor queues a background
 * load that builds archiving statistics for the given filtering expression and a default archive
 * file name, and the properties then expose those counts as localized strings and flags for the
 * view. The chosen archive path lives in the shared backup context rather than in this view model,
 * so other code holding that context sees the same value. Next and the browse command are enabled
 * only when at least one incident would be archived, and Back is always disabled. A failure in the
 * background load is not thrown on the worker but handed back to the operation performer as an
 * action that rethrows it.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel
{
    using System;

    using Enterprise.Backup.MetadataStore;
    using Enterprise.Backup.MetadataStore.MetadataFiltering;
    using Enterprise.Common;
    using Enterprise.Common.Localizing;
    using Enterprise.Common.Logging;
    using Enterprise.Ui.Mmc.InputServices;
    using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
    using Enterprise.Ui.Mmc.Presentation.Commands;
    using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services;
    using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;
    using Enterprise.Ui.Mmc.Presentation.ViewModel;

    public sealed class DlpIncidentsBackupParametersViewModel : PageViewModel
    {
        /// <summary>
        /// Stays empty when nothing is to be archived, so the save dialog then opens with no
        /// suggested name.
        /// </summary>
        private string _defaultFileName;

        /// <summary>
        /// Assigned only by the background load started in the constructor; every count, flag and
        /// formatted string below reads from it.
        /// </summary>
        private IncidentsBackupStatistics _statistics;

        private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;

        private readonly DlpIncidentsBackupContext _context;

        private readonly IFormatProvider _formatProvider;

        private readonly IResourceProvider _resourceProvider;

        private readonly IFilePathRequester _saveFilePathRequester;

        private readonly IComponentLogger _logger;

        public DlpIncidentsBackupParametersViewModel(
            DlpIncidentsBackupContext context,
            IFilePathRequester saveFilePathRequester,
            IResourceProvider resourceProvider,
            IFormatProvider formatProvider,
            IMetadataProvider metadataProvider,
            MetadataFilteringExpression archivingExpression,
            ITrackableAsyncOperationPerformer asyncOperationPerformer,
            IComponentLogger logger)
        {
            this._context = context;
            this._saveFilePathRequester = saveFilePathRequester;
            this._resourceProvider = resourceProvider;
            this._formatProvider = formatProvider;
            this._asyncOperationPerformer = asyncOperationPerformer;
            this._logger = logger;

            // Statistics are built first because the default name is requested only when the total
            // to archive is above zero; with a total of 0 the name is set to empty and no name
            // lookup is made.
            this.GetValuesFromServerInBackgroundThread(
                () =>
                {
                    this._statistics =
                        IncidentsBackupStatistics.OnMetadataBy(metadataProvider, this._logger).BuildStatisticsForExpression(
                            archivingExpression);
                    this._defaultFileName =
                        (this._statistics.TotalIncidentsToArchiveCount > 0)
                            ? IncidentsBackup.OnMetadataBy(metadataProvider).DefaultFileNameForFilteringExpression(
                                archivingExpression)
                            : string.Empty;
                });

            // Browsing for a file is gated by the same condition as Next, so the dialog cannot be
            // opened when there is nothing to back up.
            this.AskArchiveFilePathCommand = new CommandSkeleton(this.AskArchiveFilePath, () => this.CanBackupIncidents);

            // Registers FilePath with ValidateFilePath, so a blank path produces the
            // path-not-specified message.
            this.AddValidatedProperty(() => this.FilePath, this.ValidateFilePath);
        }

        public string FilePath
        {
            get
            {
                return this._context.BackupFilePath;
            }

            set
            {
                // Ordinal comparison; assigning the current path again returns early and raises no
                // change notification.
                if (string.Equals(this._context.BackupFilePath, value))
                {
                    return;
                }

                // Writes through to the shared context before notifying, so listeners that read
                // FilePath get the new value.
                this._context.BackupFilePath = value;
                this.InvokePropertyChanged(() => this.FilePath);
            }
        }

        public bool CanBackupIncidents
        {
            get
            {
                // True for any nonzero total, so a count of 1 already allows backup.
                return this._statistics.TotalIncidentsToArchiveCount != 0;
            }
        }

        public System.Windows.Input.ICommand AskArchiveFilePathCommand
        {
            get;
            set;
        }

        public override bool IsBackEnabled
        {
            get
            {
                return false;
            }
        }

        public override bool IsNextEnabled
        {
            get
            {
                return this.CanBackupIncidents;
            }
        }

        public string NumberOfIncidentsWarning
        {
            get
            {
                // The count is formatted with the injected format provider before being inserted
                // into the localized warning text.
                return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentsBackup_NumberOfIncidentsWarning(
                    this._resourceProvider,
                    this._statistics.TotalIncidentsToArchiveCount.ToString(this._formatProvider));
            }
        }

        public string SkippedNewIncidentsCountFormatted
        {
            get
            {
                return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentBackup_SkippedNewIncidentsCount(
                    this._resourceProvider,
                    this._statistics.SkippedNewIncidentsCount.ToString(this._formatProvider));
            }
        }

        public bool AreSkippedNewIncidentsExist
        {
            get
            {
                // Nonzero check matching the formatted string above; a count of 0 makes this
                // false.
                return (this._statistics.SkippedNewIncidentsCount != 0);
            }
        }

        public string SkippedInProgressIncidentsCountFormatted
        {
            get
            {
                return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentBackup_SkippedInProgressIncidentsCount(
                    this._resourceProvider,
                    this._statistics.SkippedInProgressIncidentsCount.ToString(this._formatProvider));
            }
        }

        public bool AreSkippedInProgressIncidentsExist
        {
            get
            {
                return (this._statistics.SkippedInProgressIncidentsCount != 0);
            }
        }

        public string SkippedArchivedIncidentsCountFormatted
        {
            get
            {
                return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentBackup_SkippedArchivedIncidentsCount(
                    this._resourceProvider,
                    this._statistics.SkippedArchivedIncidentsCount.ToString(this._formatProvider));
            }
        }

        public bool AreSkippedArchivedIncidentsExist
        {
            get
            {
                return (this._statistics.SkippedArchivedIncidentsCount != 0);
            }
        }

        public string AllSkippedIncidentsCountFormatted
        {
            get
            {
                // Uses the statistics' own all-skipped total; it is not summed here from the three
                // per-category counts.
                return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentBackup_SkippedIncidentsCount(
                    this._resourceProvider,
                    this._statistics.AllSkippedIncidentsCount.ToString(this._formatProvider));
            }
        }

        public bool AreSkippedIncidentsExist
        {
            get
            {
                return (this._statistics.AllSkippedIncidentsCount != 0);
            }
        }

        /// <summary>
        /// Any non-blank path passes; the file is not checked for existence or writability here.
        /// </summary>
        private string ValidateFilePath()
        {
            if (!this.FilePath.IsNullOrWhiteSpace())
            {
                return ViewModelBase.ValidationSucceeded;
            }

            return EnterpriseResourcesStringsResourceProviderHelper
                .GetString_DlpIncidentsBackup_ArchiveFilePathNotSpecified(this._resourceProvider);
        }

        private void AskArchiveFilePath()
        {
            // Offers the default name and the archive file filter; the callback only assigns
            // FilePath, which runs the setter's change check and notification.
            this._saveFilePathRequester.RequestFilePath(
                this._defaultFileName,
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentsBackup_ArchiveFileFilter(
                    this._resourceProvider),
                filePath =>
                {
                    this.FilePath = filePath;
                });
        }

        /// <summary>
        /// Wraps getValuesAction in an AsyncOperation labeled with the loading-data text and passes
        /// it to the trackable performer.
        /// </summary>
        private void GetValuesFromServerInBackgroundThread(System.Action getValuesAction)
        {
            this._asyncOperationPerformer.Execute(
                new AsyncOperation(
                    EnterpriseResourcesStringsResourceProviderHelper.GetString_Common_LoadingData(this._resourceProvider),
                    _ =>
                    {
                        // The exception is captured instead of thrown so the worker delegate
                        // always returns normally with a result action.
                        Exception exceptionOccured = null;
                        try
                        {
                            getValuesAction();
                        }
                        catch (Exception ex)
                        {
                            exceptionOccured = ex;
                        }

                        if (exceptionOccured != null)
                        {
                            // The returned action rethrows the captured exception when the
                            // performer invokes the result, moving the failure out of the worker
                            // delegate.
                            return () =>
                            {
                                throw exceptionOccured;
                            };
                        }

                        // On success the result is the shared no-op action, since the values were
                        // already stored in fields by getValuesAction.
                        return Actions.DoNothing;
                    }));
        }
    }
}
