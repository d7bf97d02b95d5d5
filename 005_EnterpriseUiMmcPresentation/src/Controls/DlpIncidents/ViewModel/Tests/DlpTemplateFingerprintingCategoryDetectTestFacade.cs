/*
 * Runs end-to-end checks of a template fingerprinting DLP category. It builds import settings and
 * hands them to the base class's test-case runners, which set up the category and policy from
 * source documents. It then scans target files and asserts whether each one is flagged.
 * TemplateSamples turns one samples folder into fixed source and target file paths.
 * MatchingSettings holds a minimum and maximum percent that is copied into the category settings
 * before each update. The overridden event properties give the base class the fingerprint category
 * events for this category type, and CreateSingleIncident also waits for a backup event after its
 * scan.
 */
using System.IO;
using Enterprise.Automation.TestFacades;
using Enterprise.Automation.TestFacades.Dlp;
using Enterprise.Backup.MetadataStore.Internal;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Scanning.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
    /// <summary>
    /// Test facade for template fingerprinting category detect.
    /// </summary>
    public sealed class DlpTemplateFingerprintingCategoryDetectTestFacade : DlpFingerprintCategoryDetectTestFacadeBase<TemplateFingerprintCategoryImportSettings>, IDlpTemplateFingerprintingCategoryDetectTestFacade
    {
        /// <summary>
        /// Kept here because CreateSingleIncident must wait on a backup metadata-inserter event
        /// after its scan; the same receiver is also passed to the base constructor.
        /// </summary>
        private readonly ReactiveEventsReceiver _reactiveEventsReceiver;

        /// <summary>
        /// Initializes a new instance of the <see cref="DlpTemplateFingerprintingCategoryDetectTestFacade" /> class.
        /// </summary>
        /// <param name="fingerprintCategoryManagerClient">The fingerprint category manager client.</param>
        /// <param name="policyCreator">The policy creator.</param>
        /// <param name="sampleScanner">The sample scanner.</param>
        /// <param name="timeController">The time controller.</param>
        /// <param name="reactiveEventsReceiver">The reactive events receiver.</param>
        /// <param name="eventWaiter">The reactive event waiter.</param>
        public DlpTemplateFingerprintingCategoryDetectTestFacade(IFingerprintCategoryManagerClient<TemplateFingerprintCategoryImportSettings> fingerprintCategoryManagerClient, IDlpPolicyCreatorTestFacade policyCreator, IDlpSampleScannerTestFacade sampleScanner, IServiceManualTimeController timeController, ReactiveEventsReceiver reactiveEventsReceiver, IEventWaiter eventWaiter)
            : base(fingerprintCategoryManagerClient, policyCreator, sampleScanner, timeController, reactiveEventsReceiver, eventWaiter)
        {
            _reactiveEventsReceiver = reactiveEventsReceiver;
        }

        /// <summary>
        /// Runs complete testing of the fingerprinting category detect.
        /// </summary>
        /// <param name="pathToSamples">The path to samples.</param>
        public void RunTest(string pathToSamples)
        {
            // Only combines file names with the folder; nothing here checks that the files exist,
            // so a missing sample only shows up when it is scanned.
            var templateSamples = new TemplateSamples(pathToSamples);
            // The first argument runs after the category has been built from the documents in the
            // second argument, here the single SimpleSource. Judging by the assertion messages,
            // IsFileClean returning false means the file was detected.
            RunTestCaseUsingFingerprintCategoryAndPolicy(
                // When
                () =>
                    {
                        // The three checks pin down the template behaviour: the unfilled template
                        // copy passes clean, the filled-in copy is flagged, and a document built
                        // without the template passes clean.
                        Asserts.IsTrue(IsFileClean(templateSamples.SimpleTarget), "Same document should not be detected by template fingerprinting category.");
                        Asserts.IsFalse(IsFileClean(templateSamples.SimpleFilledTarget), "Template filled should be detected by template fingerprinting category.");
                        Asserts.IsTrue(IsFileClean(templateSamples.SimpleFilledTargetWithoutTemplate), "Total different document should not be detected by template fingerprinting category.");
                    },
                 // Which content
                 new[] { templateSamples.SimpleSource });
        }

        /// <summary>
        /// Each pair is a minimum and maximum percent. The bands meet at 65 and 80, so low, medium
        /// and high sit side by side with no gap between them.
        /// </summary>
        private readonly MatchingSettings _lowSimilarityRecommendation = new MatchingSettings(30, 65);
        private readonly MatchingSettings _mediumSimilarityRecommendation = new MatchingSettings(65, 80);
        private readonly MatchingSettings _highSimilarityRecommendation = new MatchingSettings(80, 99);

        /// <summary>
        /// Runs test for different matching percent.
        /// </summary>
        /// <param name="pathToSamples">The path to samples.</param>
        public void RunMatchingPercentTest(string pathToSamples)
        {
            var templateSamples = new TemplateSamples(pathToSamples);

            // One settingsForUpdate object is shared by all four contexts, so each step mutates
            // what the previous step left. The order matters: the category starts out
            // fingerprinted on LowSimilaritySource only.
            RunTestCaseUsingFingerprintCategoryAndPolicyWithUpdating(settingsForUpdate =>
                {
                    ContextManager.ExecuteUsingContext("Template low similarity document with low similarity settings test", () =>
                        {
                            SetMatchingSettings(settingsForUpdate, _lowSimilarityRecommendation);
                            // No documents are passed here, so the category is still fingerprinted
                            // on LowSimilaritySource, now with the 30 to 65 band.
                            UpdateCategory(settingsForUpdate);
                            Asserts.AreEquals(IsFileClean(templateSamples.LowSimilarityTarget), false, "Low similarity sample with low settings should be detected.");
                        });

                    ContextManager.ExecuteUsingContext("Template middle similarity document with middle similarity settings test", () =>
                        {
                            SetMatchingSettings(settingsForUpdate, _mediumSimilarityRecommendation);
                            // This call applies the 65 to 80 band and also swaps the fingerprinted
                            // documents to MediumSimilaritySource, so that source must be paired
                            // with its own target.
                            UpdateCategoryAndChangeDocuments(settingsForUpdate, new[] { templateSamples.MediumSimilaritySource });
                            Asserts.AreEquals(IsFileClean(templateSamples.MediumSimilarityTarget), false, "Medium similarity sample with medium settings should be detected.");
                        });

                    ContextManager.ExecuteUsingContext("Template high similarity document with high similarity settings test", () =>
                        {
                            SetMatchingSettings(settingsForUpdate, _highSimilarityRecommendation);
                            // The fingerprint moves on to HighSimilaritySource with the 80 to 99
                            // band; HighSimilarityTarget is expected to be flagged.
                            UpdateCategoryAndChangeDocuments(settingsForUpdate, new[] { templateSamples.HighSimilaritySource });
                            Asserts.AreEquals(IsFileClean(templateSamples.HighSimilarityTarget), false, "High similarity sample with high settings should be detected.");
                        });

                    // No new documents are passed, so the high-similarity source from the previous
                    // step is still in place. Narrowing the band back to 30 to 65 must let the
                    // same high-similarity target pass clean, which shows that the maximum percent
                    // matters and not just the minimum.
                    ContextManager.ExecuteUsingContext("Template high similarity document with low similarity settings test", () =>
                        {
                            SetMatchingSettings(settingsForUpdate, _lowSimilarityRecommendation);
                            UpdateCategory(settingsForUpdate);
                            Asserts.AreEquals(IsFileClean(templateSamples.HighSimilarityTarget), true, "High similarity sample with low settings should not be detected.");
                        });
                },
                new[] { templateSamples.LowSimilaritySource });
        }

        /// <summary>
        /// Runs the add remove files test.
        /// </summary>
        /// <param name="pathToSamples">The path to samples.</param>
        public void RunAddRemoveFilesTest(string pathToSamples)
        {
            var templateSamples = new TemplateSamples(pathToSamples);
            // Passes the low source, the medium source and the medium target to the base overload,
            // which runs the add and remove scenario with those three files.
            RunAddRemoveFilesTest(templateSamples.LowSimilaritySource, templateSamples.MediumSimilaritySource, templateSamples.MediumSimilarityTarget);
        }

        /// <summary>
        /// Creates a single incident with simple fingerprint.
        /// </summary>
        public void CreateSingleIncident(string samplePath, string[] fingerprintDocumentsPaths)
        {
            // Unlike the other tests, the caller supplies both the scanned sample and the
            // fingerprint documents, so no TemplateSamples folder layout is needed.
            RunTestCaseUsingFingerprintCategoryAndPolicy(
                // When
                () =>
                {
                    // After the file is detected, the method blocks until the backup metadata
                    // inserter reports it started, so an incident exists before the method
                    // returns.
                    Asserts.IsFalse(IsFileClean(samplePath), "Same document should be detected by template fingerprinting category.");

                    // Wait for incident creation, filterering and passing to backup pool
                    _reactiveEventsReceiver.WaitForReactiveEvent("Backup", AsynchronousMetadataInserter.MetadataInserterEvents.GenericMetadataInserterStarted);
                },
                 // Which content
                 fingerprintDocumentsPaths);
        }

        /// <summary>
        /// Gets the local category instance updated event.
        /// </summary>
        /// <value>The local category instance is updated event.</value>
        protected override FingerprintCategoryEvents LocalCategoriesUpdatedEvent
        {
            get
            {
                // Returns the category-updated event value for the template fingerprint category
                // type.
                return FingerprintCategoryEvents.CategoriesUpdated;
            }
        }

        /// <summary>
        /// Gets the local databases updated event.
        /// </summary>
        /// <value>The local category instance is updated event.</value>
        protected override FingerprintCategoryEvents LocalDatabasesUpdatedEvent
        {
            get { return FingerprintCategoryEvents.DatabasesUpdated; }
        }

        /// <summary>
        /// Returns the settings-applied event value the base class uses for this category type.
        /// </summary>
        protected override FingerprintCategoryEvents SettingsWasAppliedEvent
        {
            get { return FingerprintCategoryEvents.SettingsApplied; }
        }

        /// <summary>
        /// Creates the import settings.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        protected override TemplateFingerprintCategoryImportSettings CreateImportSettings(System.Guid id, string name)
        {
            // Only the id and name come from the caller; every other setting keeps its constructed
            // value until SetMatchingSettings changes the percent bounds.
            return new TemplateFingerprintCategoryImportSettings(id) { Name = name };
        }

        /// <summary>
        /// Copies both bounds onto the mutable settings only. The category itself is not changed
        /// here, which is why each caller follows it with UpdateCategory or
        /// UpdateCategoryAndChangeDocuments.
        /// </summary>
        private static void SetMatchingSettings(TemplateFingerprintCategoryImportSettings settingsForUpdate, MatchingSettings settings)
        {
            settingsForUpdate.MatchingMinPercent = settings.MinPercent;
            settingsForUpdate.MatchingMaxPercent = settings.MaxPercent;
        }

        /// <summary>
        /// Maps fixed file names under one folder. The simple case uses a .docx source with .eml
        /// targets, while the similarity sources are .xlt, .doc and .docx files, each with its own
        /// .eml target.
        /// </summary>
        private sealed class TemplateSamples
        {
            private readonly string _simpleSource;
            private readonly string _simpleTarget;
            private readonly string _simpleFilledTarget;
            private readonly string _simpleFilledTargetWithoutTemplate;

            private readonly string _lowSimilaritySource;
            private readonly string _mediumSimilaritySource;
            private readonly string _highSimilaritySource;

            private readonly string _lowSimilarityTarget;
            private readonly string _mediumSimilarityTarget;
            private readonly string _highSimilarityTarget;

            public TemplateSamples(string pathToSamples)
            {
                // Path.Combine joins with the platform separator, so a folder "samples" gives
                // "samples\template.docx" on Windows. A rooted or absolute file name would replace
                // the folder, but every name here is relative.
                _simpleSource = Path.Combine(pathToSamples, "template.docx");
                _simpleTarget = Path.Combine(pathToSamples, "template.eml");
                _simpleFilledTarget = Path.Combine(pathToSamples, "templatefilled.eml");
                _simpleFilledTargetWithoutTemplate = Path.Combine(pathToSamples, "withouttemplate.eml");

                _lowSimilarityTarget = Path.Combine(pathToSamples, "LowSimilarityTarget.eml");
                _mediumSimilarityTarget = Path.Combine(pathToSamples, "MediumSimilarityTarget.eml");
                _highSimilarityTarget = Path.Combine(pathToSamples, "HighSimilarityTarget.eml");

                _lowSimilaritySource = Path.Combine(pathToSamples, "LowSimilaritySource.xlt");
                _mediumSimilaritySource = Path.Combine(pathToSamples, "MediumSimilaritySource.doc");
                _highSimilaritySource = Path.Combine(pathToSamples, "HighSimilaritySource.docx");
            }

            public string SimpleSource
            {
                get { return _simpleSource; }
            }

            public string SimpleTarget
            {
                get { return _simpleTarget; }
            }

            public string SimpleFilledTarget
            {
                get { return _simpleFilledTarget; }
            }

            public string SimpleFilledTargetWithoutTemplate
            {
                get { return _simpleFilledTargetWithoutTemplate; }
            }

            public string LowSimilaritySource
            {
                get { return _lowSimilaritySource; }
            }

            public string LowSimilarityTarget
            {
                get { return _lowSimilarityTarget; }
            }

            public string MediumSimilaritySource
            {
                get { return _mediumSimilaritySource; }
            }

            public string MediumSimilarityTarget
            {
                get { return _mediumSimilarityTarget; }
            }

            public string HighSimilaritySource
            {
                get { return _highSimilaritySource; }
            }

            public string HighSimilarityTarget
            {
                get { return _highSimilarityTarget; }
            }
        }

        /// <summary>
        /// An immutable pair of percentages; the constructor does no range or ordering check, so
        /// the caller is responsible for keeping min at or below max.
        /// </summary>
        private sealed class MatchingSettings
        {
            private readonly int _minPercent;
            private readonly int _maxPercent;
            public MatchingSettings(int minPercent, int maxPercent)
            {
                _minPercent = minPercent;
                _maxPercent = maxPercent;
            }

            public int MinPercent
            {
                get { return _minPercent; }
            }

            public int MaxPercent
            {
                get { return _maxPercent; }
            }
        }
    }
}
