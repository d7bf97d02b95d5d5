/*
 * Runs detection tests against a fingerprint category that exists only for one test case. It
 * creates the category from the given files, adds a policy that uses it, runs the test body, and
 * removes the category even when the body fails. Subclasses choose the import-settings type and
 * the three events the service raises. UpdateCategory sends changed settings to the service, moves
 * the service clock forward, and then waits in two stages: first for the local databases or
 * categories to update, then for the settings to be applied. IsFileClean checks whether the
 * current category still leaves a sample undetected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enterprise.Automation.TestFacades;
using Enterprise.Automation.TestFacades.Dlp;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;
using Enterprise.Scanning.Dlp;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using TimeSpan = System.TimeSpan;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
    /// <summary>
    /// Each subclass provides the event values and a factory for settings of its own import type,
    /// so one test flow serves every fingerprint category kind.
    /// </summary>
    public abstract class DlpFingerprintCategoryDetectTestFacadeBase<TFingerprintCategoryImportSettings>
        where TFingerprintCategoryImportSettings : DlpFingerprintCategoryImportSettings
    {
        private readonly IFingerprintCategoryManagerClient<TFingerprintCategoryImportSettings> _fingerprintCategoryManagerClient;
        private readonly IEventWaiter _eventWaiter;
        private readonly ReactiveEventsReceiver _reactiveEventsReceiver;
        private readonly IServiceManualTimeController _timeController;
        private readonly IDlpPolicyCreatorTestFacade _policyCreator;
        private readonly IDlpSampleScannerTestFacade _sampleScanner;
        /// <summary>
        /// UpdateCategory passes this manager's current context to its wait for the
        /// settings-applied event, so derived tests should call it inside ExecuteUsingContext.
        /// </summary>
        protected readonly ExecutionContextManager ContextManager = new ExecutionContextManager();

        protected DlpFingerprintCategoryDetectTestFacadeBase(
            IFingerprintCategoryManagerClient<TFingerprintCategoryImportSettings> fingerprintCategoryManagerClient,
            IDlpPolicyCreatorTestFacade policyCreator,
            IDlpSampleScannerTestFacade sampleScanner,
            IServiceManualTimeController timeController,
            ReactiveEventsReceiver reactiveEventsReceiver,
            IEventWaiter eventWaiter)
        {
            _fingerprintCategoryManagerClient = fingerprintCategoryManagerClient;
            _policyCreator = policyCreator;
            _sampleScanner = sampleScanner;
            _timeController = timeController;
            _reactiveEventsReceiver = reactiveEventsReceiver;
            _eventWaiter = eventWaiter;
        }

        protected abstract FingerprintCategoryEvents LocalCategoriesUpdatedEvent { get; }

        protected abstract FingerprintCategoryEvents LocalDatabasesUpdatedEvent { get; }

        protected abstract FingerprintCategoryEvents SettingsWasAppliedEvent { get; }

        /// <summary>
        /// The base uses this both when it creates the category and when it rebuilds settings for
        /// updates. Both calls pass the same name, so the id decides which category is meant.
        /// </summary>
        protected abstract TFingerprintCategoryImportSettings CreateImportSettings(Guid id, string name);

        protected bool IsFileClean(string filePath)
        {
            // The whole sample is read into memory and scanned as bytes. A true result means the
            // scanner did not flag it.
            return _sampleScanner.ScanAndReturnIsSampleClean(File.ReadAllBytes(filePath));
        }

        protected void RunTestCaseUsingFingerprintCategoryAndPolicy(
            Action testCaseWithCategory,
            params string[] filesForCategory)
        {
            // This adapter drops the category id for test bodies that never update the category.
            RunTestCaseUsingFingerprintCategoryAndPolicy(
                _ => testCaseWithCategory(),
                filesForCategory);
        }

        protected void RunTestCaseUsingFingerprintCategoryAndPolicyWithUpdating(
            Action<TFingerprintCategoryImportSettings> testCaseWithCategory,
            params string[] filesForCategory)
        {
            RunTestCaseUsingFingerprintCategoryAndPolicy(
                categoryId =>
                {
                    // The update settings reuse the created category's id and list its initial
                    // files in Files, not in FilesToAdd, so the update sends no file again.
                    var updateSettings = CreateImportSettings(categoryId, "Test fingerprint category");
                    filesForCategory.ForEach(file => updateSettings.Files.Add(new FingerprintInputFile(file)));
                    testCaseWithCategory(updateSettings);
                },
                filesForCategory);
        }

        protected void UpdateCategoryAndChangeDocuments(TFingerprintCategoryImportSettings categorySettings, params string[] newFiles)
        {
            // Example: if Files holds {a, b} and newFiles is {c}, the update removes a and b and
            // adds c. Afterwards Files is {c} and both change lists are empty, so a second call
            // starts from what the service now holds.
            categorySettings.FilesToRemove.AddRange(categorySettings.Files.Select(file => file.FileName));
            categorySettings.FilesToAdd.AddRange(newFiles);
            UpdateCategory(categorySettings);
            categorySettings.Files.Clear();
            categorySettings.Files.AddRange(newFiles.Select(file => new FingerprintInputFile(file)));
            categorySettings.FilesToRemove.Clear();
            categorySettings.FilesToAdd.Clear();
        }

        protected void RunAddRemoveFilesTest(string pathToPersistanceDocument, string pathToAddedAndRemovedDocument, string pathToSample)
        {
            RunTestCaseUsingFingerprintCategoryAndPolicyWithUpdating(
                settingsForUpdate =>
                {
                    // The persistent document on its own must not match the sample. Otherwise the
                    // add and remove checks below would prove nothing.
                    Asserts.IsTrue(IsFileClean(pathToSample), "Before add new document sample should not be detected.");

                    ContextManager.ExecuteUsingContext(
                        "Add new document case",
                        () =>
                        {
                            settingsForUpdate.FilesToAdd.Add(pathToAddedAndRemovedDocument);
                            UpdateCategory(settingsForUpdate);
                            Asserts.IsTrue(!IsFileClean(pathToSample), "After add new document sample should be detected.");
                        });

                    ContextManager.ExecuteUsingContext(
                        "Remove document case",
                        () =>
                        {
                            // FilesToAdd still holds the document from the add step. Without this
                            // clear, the update would add it and remove it in the same call.
                            settingsForUpdate.FilesToAdd.Clear();
                            settingsForUpdate.FilesToRemove.Add(pathToAddedAndRemovedDocument);
                            UpdateCategory(settingsForUpdate);
                            Asserts.IsTrue(IsFileClean(pathToSample), "After remove document sample should not be detected.");
                        });
                },
                pathToPersistanceDocument);
        }

        protected void UpdateCategory(TFingerprintCategoryImportSettings settings)
        {
            var updateCategoryResults = _fingerprintCategoryManagerClient.UpdateCategory(settings, new OperationTrackerStub());
            // Every per-file result must succeed. An empty result set also passes, because All
            // returns true for no elements.
            Asserts.IsTrue(updateCategoryResults.All(result => result.IsOperationSuccessful), "Category should be successful updated.");

            // The first five-minute shift lets the service pick up the change. Either update event
            // is enough for the first wait.
            _timeController.ShiftServiceTimeGracefully(TimeSpan.FromMinutes(5));
            _eventWaiter.WaitAnyEvent(new EventToWait[]
            {
                new EventToWait(LocalDatabasesUpdatedEvent, "Dlp"),
                new EventToWait(LocalCategoriesUpdatedEvent, "Dlp")
            }, TimeSpan.FromMinutes(5));

            // The second shift and wait make sure the updated settings are applied before the
            // caller scans a sample.
            _timeController.ShiftServiceTimeGracefully(TimeSpan.FromMinutes(5));
            _eventWaiter.WaitEvent(SettingsWasAppliedEvent, TimeSpan.FromMinutes(5), "Dlp", executionContext: ContextManager.GetCurrentExecutionContext());
        }

        private void RunTestCaseUsingFingerprintCategoryAndPolicy(
            Action<Guid> testCaseWithCategory,
            params string[] filesForCategory)
        {
            // The category is created outside the try block. If creation fails there is no id to
            // clean up, but once it exists, a failure in the policy or the test body still removes
            // it.
            var categoryId = CreateCategory(filesForCategory);

            try
            {
                _policyCreator.AddPolicy(new CommonPolicyParameters(
                    "Test policy",
                    true,
                    categoryId));

                testCaseWithCategory(categoryId);
            }
            finally
            {
                _fingerprintCategoryManagerClient.RemoveCategory(categoryId);
            }
        }

        private Guid CreateCategory(IEnumerable<string> files)
        {
            // A fresh id each time keeps test runs from colliding with categories left over from
            // earlier runs.
            var categoryId = Guid.NewGuid();
            var categorySettings = CreateImportSettings(categoryId, "Test fingerprint category");

            categorySettings.FilesToAdd.AddRange(files);
            var createCategoryResults = _fingerprintCategoryManagerClient.CreateCategory(categorySettings, new OperationTrackerStub());

            Asserts.IsTrue(createCategoryResults.All(result => result.IsOperationSuccessful), "Category should be successful created");
            // The wait matches the category by name, not by id.
            FingerprintTestUtils.WaitCategoryApplied(_timeController, _reactiveEventsReceiver, "Test fingerprint category");
            return categoryId;
        }
    }
}
