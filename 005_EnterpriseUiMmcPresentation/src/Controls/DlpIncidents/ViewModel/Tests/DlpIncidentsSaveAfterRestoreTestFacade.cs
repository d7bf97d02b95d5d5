/*
 * Runs an end-to-end check that a DLP incident comes back byte-identical after an archive and
 * restore. The test clears storage, sets up a keyword category and a policy, and scans the sample
 * to raise one incident, which it then closes. Next it archives the incidents in a date window to
 * a file and restores them for that same window. Finally it saves the single incident to disk and
 * compares the saved bytes with the sample. Incident lists come from applying the filter facade
 * through IUiJobExecuter.Await and then waiting for the ViewModelRefreshed event.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Enterprise.Automation.TestFacades;
using Enterprise.Automation.TestFacades.Dlp;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.Helpers;
using Enterprise.Common.Logging;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Common.Ui;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services;
using Enterprise.Ui.Mmc.Presentation.Logging;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
    public class DlpIncidentsSaveAfterRestoreTestFacade : IDlpIncidentsSaveAfterRestoreTestFacade
    {
        /// <summary>
        /// This field is protected, unlike the others, so derived classes can reach the event
        /// receiver.
        /// </summary>
        protected readonly ReactiveEventsReceiver ReactiveEventsReceiver;
        private readonly IUiJobExecuter _uiJobExecuter;

        private readonly IDlpIncidentsStorageTestFacade _incidentsStorageTestFacade;
        private readonly IDlpIncidentsFilterTestFacade _incidentsFilterTestFacade;
        private readonly IDlpSampleScannerTestFacade _dlpSampleScannerTestFacade;
        private readonly IDlpKeywordCategoryCreatorTestFacade _dlpKeywordCategoryCreatorTestFacade;
        private readonly IDlpPolicyCreatorTestFacade _dlpPolicyCreator;
        private readonly IIncidentsRestorer _incidentsRestorer;
        private readonly IIncidentsArchiver _incidentsArchiver;
        private readonly ICurrentTimeProvider _currentTimeProvider;
        private readonly IDlpIncidentsTestFacade _incidentsTestFacade;

        /// <summary>
        /// Initializes a new instance of the <see cref="DlpIncidentsSaveAfterRestoreTestFacade"/> class.
        /// </summary>
        public DlpIncidentsSaveAfterRestoreTestFacade(IDlpIncidentsStorageTestFacade incidentsStorageTestFacade, IDlpIncidentsFilterTestFacade incidentsFilterTestFacade, IDlpIncidentsTestFacade incidentsTestFacade, IDlpSampleScannerTestFacade dlpSampleScannerTestFacade, IDlpKeywordCategoryCreatorTestFacade dlpKeywordCategoryCreatorTestFacade, IDlpPolicyCreatorTestFacade dlpPolicyCreator, IIncidentsRestorer incidentsRestorer, IIncidentsArchiver incidentsArchiver, ICurrentTimeProvider currentTimeProvider, ReactiveEventsReceiver reactiveEventsReceiver, IUiJobExecuter uiJobExecuter)
        {
            _incidentsStorageTestFacade = incidentsStorageTestFacade;
            _incidentsFilterTestFacade = incidentsFilterTestFacade;
            _incidentsTestFacade = incidentsTestFacade;
            _dlpSampleScannerTestFacade = dlpSampleScannerTestFacade;
            _dlpKeywordCategoryCreatorTestFacade = dlpKeywordCategoryCreatorTestFacade;
            _dlpPolicyCreator = dlpPolicyCreator;
            _incidentsRestorer = incidentsRestorer;
            _incidentsArchiver = incidentsArchiver;
            _currentTimeProvider = currentTimeProvider;
            ReactiveEventsReceiver = reactiveEventsReceiver;
            _uiJobExecuter = uiJobExecuter;
        }

        public void RunTest(byte[] sampleContent, string workspaceDirectory)
        {
            // Storage is emptied first so the later checks that expect exactly one incident are
            // not thrown off by leftovers.
            _incidentsStorageTestFacade.DeleteIncidents();

            AddIncident(sampleContent);
            // Closing the incident is what lets Restore later expect exactly one Closed incident.
            _incidentsTestFacade.CloseAllIncidents();

            var archivePath = Path.Combine(workspaceDirectory, "archive.bak");
            var savedDetectionFilePath = Path.Combine(workspaceDirectory, "savedIncident");

            var currentDate = _currentTimeProvider.GetCurrentUtcTime();
            // The window starts at midnight of the current UTC day and ends two days later. A run
            // at 14:00 UTC covers that day's 00:00 up to 00:00 two days on, so an incident
            // detected moments ago falls inside it.
            var dateFrom = currentDate.Date;
            var dateTo = dateFrom.AddDays(2);

            // Restore reads the file that Archive writes, so the two calls must stay in this
            // order.
            Archive(archivePath, dateFrom, dateTo);
            Restore(archivePath, dateFrom, dateTo);

            var incidents = GetIncidents();
            Asserts.AreEquals(incidents.Count(), 1, "Pane should contains only one incident.");
            var restoredIncident = incidents.Single();

            _incidentsTestFacade.SaveToDisk(restoredIncident.IncidentGuid, savedDetectionFilePath);
            var savedFileContent = File.ReadAllBytes(savedDetectionFilePath);

            // SequenceEqual fails on any byte difference or on a length difference.
            Asserts.IsTrue(savedFileContent.SequenceEqual(sampleContent), "Incident after save should be same as sample.");
        }

        /// <summary>
        /// This hook does nothing here and runs between the scan and the count of New incidents.
        /// </summary>
        protected virtual void WaitIncidentInserted()
        {
        }

        private void AddIncident(byte[] sampleContent)
        {
            var keywordCategoryId = _dlpKeywordCategoryCreatorTestFacade.CreateKeywordCategory("Top secret");
            _dlpPolicyCreator.AddPolicy(new CommonPolicyParameters("Test policy", true, keywordCategoryId));

            // The returned cleanliness flag is ignored; the scan is only needed for the incident
            // it records.
            _dlpSampleScannerTestFacade.ScanAndReturnIsSampleClean(sampleContent);
            WaitIncidentInserted();

            Asserts.AreEquals(GetIncidentsWithStatus(IncidentStatusFilterOperations.New).Length, 1, "Test incident should be created.");
        }

        private void Restore(string archivePath, DateTime dateFrom, DateTime dateTo)
        {
            _incidentsRestorer.Restore(new DlpIncidentsRestoreContext
            {
                BackupFilePath = archivePath,
                From = dateFrom,
                To = dateTo
            });
            // The count is taken with a Closed status filter, which is then cleared again by
            // GetIncidentsWithStatus.
            Asserts.AreEquals(GetIncidentsWithStatus(IncidentStatusFilterOperations.Closed).Length, 1, "There should be one closed incident after restore.");
        }

        private void Archive(string archivePath, DateTime dateFrom, DateTime dateTo)
        {
            _incidentsArchiver.Archive(new DlpIncidentsBackupContext
            {
                BackupFilePath = archivePath
            }, CreateDateFrameFilter(dateFrom, dateTo));

            Asserts.IsTrue(File.Exists(archivePath), "Achive should exists.");
        }

        /// <summary>
        /// Both predicates test DetectionTimeUtc, and both bounds are inclusive, so the property
        /// name comes from the lambda and not from a literal string.
        /// </summary>
        private static MetadataFilteringExpression CreateDateFrameFilter(DateTime dateFrom, DateTime dateTo)
        {
            return new AndAggregatedExpression(
                new BinaryPredicate(PropertyInfoExtractor<DlpIncidentBase>.GetName(incident => incident.DetectionTimeUtc), BinaryPredicateTypes.GreaterOrEquals, dateFrom),
                new BinaryPredicate(PropertyInfoExtractor<DlpIncidentBase>.GetName(incident => incident.DetectionTimeUtc), BinaryPredicateTypes.LessOrEquals, dateTo));
        }

        private DlpIncidentBase[] GetIncidentsWithStatus(IncidentStatusFilterOperations status)
        {
            // The status filter is added and later cleared through the UI job executer, and it is
            // cleared afterwards so that later GetIncidents calls see the whole list.
            _uiJobExecuter.Await(() => _incidentsFilterTestFacade.AddStatusFilter(status));
            var result = GetIncidents();
            _uiJobExecuter.Await(_incidentsFilterTestFacade.ClearAllFilters);
            return result;
        }

        private DlpIncidentBase[] GetIncidents()
        {
            _uiJobExecuter.Await(() => _incidentsFilterTestFacade.ApplyFilter());
            // Waits up to five minutes for the view model to refresh, and the incidents arrive as
            // the event's parameter.
            var eventReceiveResult = (ParametrizedContract)ReactiveEventsReceiver.ReceiveDataThroughEvent(AsyncPageableViewModelEvents.ViewModelRefreshed, TimeSpan.FromMinutes(5), null);
            // The as cast yields null when the parameter is not a DlpIncidentBase array.
            return eventReceiveResult.Parameter as DlpIncidentBase[];
        }
    }
}
