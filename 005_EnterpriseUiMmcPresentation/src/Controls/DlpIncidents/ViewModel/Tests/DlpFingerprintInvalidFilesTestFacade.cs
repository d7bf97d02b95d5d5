/*
 * Checks that creating a fingerprint category reports the right per-file status for bad samples:
 * an empty file, a file with too little data, and a password-protected archive. Each sample is
 * tried alone, then in a mixed set, and a valid file is also paired with an invalid one. A last
 * case advances the service clock while an import is running and expects the create call to throw.
 * Every call uses a new category id. Only the mixed set that contains the valid file is waited on
 * until applied and then removed. The multi-file checks assume that results come back in the order
 * the files were submitted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enterprise.Automation.TestFacades;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Common.Threading;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;
using Enterprise.Scanning.Dlp;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using TimeSpan = System.TimeSpan;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
    public sealed class DlpFingerprintInvalidFilesTestFacade : IDlpFingerprintInvalidFilesTestFacade
    {
        private readonly IFingerprintCategoryManagerClient<TemplateFingerprintCategoryImportSettings> _fingerprintCategoryManagerClient;
        private readonly IServiceManualTimeController _timeController;
        private readonly ReactiveEventsReceiver _reactiveEventsReceiver;
        private readonly IReactiveTestsManagement _reactiveTestsManagement;
        private readonly IJobExecuter _testsJobExecuter;

        public DlpFingerprintInvalidFilesTestFacade(
            IFingerprintCategoryManagerClient<TemplateFingerprintCategoryImportSettings> fingerprintCategoryManagerClient,
            IServiceManualTimeController timeController,
            ReactiveEventsReceiver reactiveEventsReceiver,
            IReactiveTestsManagement reactiveTestsManagement,
            IJobExecuter testsJobExecuter)
        {
            Guard.CheckNotNull(fingerprintCategoryManagerClient, "fingerprintCategoryManagerClient");
            Guard.CheckNotNull(timeController, "timeController");
            Guard.CheckNotNull(reactiveEventsReceiver, "reactiveEventsReceiver");
            Guard.CheckNotNull(reactiveTestsManagement, "reactiveTestsManagement");
            Guard.CheckNotNull(testsJobExecuter, "testsJobExecuter");

            _fingerprintCategoryManagerClient = fingerprintCategoryManagerClient;
            _timeController = timeController;
            _reactiveEventsReceiver = reactiveEventsReceiver;
            _reactiveTestsManagement = reactiveTestsManagement;
            _testsJobExecuter = testsJobExecuter;
        }

        public void RunTest(string pathToSamples)
        {
            var emptyFilePath = Path.Combine(pathToSamples, "empty_file.txt");
            // Single requires exactly one result for one file. An empty file is expected to give
            // the generic ServerError status, not a status of its own.
            Asserts.AreEquals(
                expected: FingerprintCategoryOperationStatus.ServerError,
                actual: TryCreateCategory(emptyFilePath).Single().OperationStatus,
                message: "Empty sample should return general error.");

            var notEnoughDataFilePath = Path.Combine(pathToSamples, "not_enough_data.txt");
            Asserts.AreEquals(
               expected: FingerprintCategoryOperationStatus.NotEnoughDataError,
               actual: TryCreateCategory(notEnoughDataFilePath).Single().OperationStatus,
               message: "Not enough data sample should return error.");

            var passwordProtectedFilePath = Path.Combine(pathToSamples, "password_protected.rar");
            Asserts.AreEquals(
               expected: FingerprintCategoryOperationStatus.PasswordProtectedError,
               actual: TryCreateCategory(passwordProtectedFilePath).Single().OperationStatus,
               message: "Password protected sample should return error.");

            // ToArray runs the query once, so the count check and the First/Last reads all see the
            // same results. First and Last map to the two files in the order they were submitted.
            var sampleFilesResult = TryCreateCategory(notEnoughDataFilePath, passwordProtectedFilePath).ToArray();
            Asserts.AreEquals(sampleFilesResult.Length, 2, "Results count should be same as samples count.");
            Asserts.AreEquals(
               expected: FingerprintCategoryOperationStatus.NotEnoughDataError,
               actual: sampleFilesResult.First().OperationStatus,
               message: "Not enough data sample from files set should return error.");
            Asserts.AreEquals(
               expected: FingerprintCategoryOperationStatus.PasswordProtectedError,
               actual: sampleFilesResult.Last().OperationStatus,
               message: "Password protected sample from files set should return error.");

            var normalFilePath = Path.Combine(pathToSamples, "normal_sample.txt");
            // The valid file comes first, so First is its Success result and Last is the error for
            // the file with too little data. A single valid file is enough for the category to be
            // created.
            var normalSampleFileResult = GetCategoryCreateResultAndCheckCreation(normalFilePath, notEnoughDataFilePath).ToArray();
            Asserts.AreEquals(
               expected: FingerprintCategoryOperationStatus.Success,
               actual: normalSampleFileResult.First().OperationStatus,
               message: "Normal sample should be successfully imported.");
            Asserts.AreEquals(
               expected: FingerprintCategoryOperationStatus.NotEnoughDataError,
               actual: normalSampleFileResult.Last().OperationStatus,
               message: "Not enough data sample from set with normal sample should return error.");

            TestTimeoutSample(pathToSamples);
        }

        private void TestTimeoutSample(string pathToSamples)
        {
            try
            {
                // Old events are cleared so the background wait below reacts only to this import
                // starting.
                _reactiveTestsManagement.ClearEvents();
                // This job runs while the main flow is blocked in CreateCategory. Once the import
                // starts, it moves the service clock forward by two hours.
                _testsJobExecuter.Add(() =>
                {
                    _reactiveEventsReceiver.WaitForReactiveEvent<FingerprintCategoryEvents>("Dlp", FingerprintCategoryEvents.FingerprintCategoryStartUpdating);
                    _timeController.ShiftServiceTime(TimeSpan.FromHours(2));
                });
                // The sample "##SLOW##" is read from the samples folder like the others; the client
                // sends the server only its file name.
                var timeoutFilePath = Path.Combine(pathToSamples, "##SLOW##");
                TryCreateCategory(timeoutFilePath);
            }
            catch (FingerprintFileImportException)
            {
                // Getting the import exception is how this case passes.
                return;
            }

            // This line runs only if the create call returned without throwing.
            Asserts.IsTrue(false, "Timeout sample should throw exception.");
        }

        private IEnumerable<DlpFingerprintCategoryFileOperationResult> TryCreateCategory(params string[] samplePath)
        {
            // Categories created here are not removed or waited on.
            return CreateCategory(Guid.NewGuid(), samplePath);
        }

        private IEnumerable<DlpFingerprintCategoryFileOperationResult> GetCategoryCreateResultAndCheckCreation(params string[] files)
        {
            var categoryId = Guid.NewGuid();
            var createCategoryResults = CreateCategory(categoryId, files);
            // Clearing old events keeps an earlier event from satisfying the wait for this
            // category to be applied.
            _reactiveTestsManagement.ClearEvents();
            FingerprintTestUtils.WaitCategoryApplied(_timeController, _reactiveEventsReceiver, "Invalid category");
            _fingerprintCategoryManagerClient.RemoveCategory(categoryId);
            return createCategoryResults;
        }

        /// <summary>
        /// The results are passed back unchanged. The fixed name is the one
        /// GetCategoryCreateResultAndCheckCreation waits for.
        /// </summary>
        private IEnumerable<DlpFingerprintCategoryFileOperationResult> CreateCategory(Guid id, IEnumerable<string> files)
        {
            var categorySettings = new TemplateFingerprintCategoryImportSettings(id)
            {
                Name = "Invalid category"
            };
            categorySettings.FilesToAdd.AddRange(files);
            return _fingerprintCategoryManagerClient.CreateCategory(categorySettings, new OperationTrackerStub());
        }
    }
}
