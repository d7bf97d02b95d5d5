namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

    using Enterprise.Common.Logging.Reactive;

    using Enterprise.Automation.TestFacades;
    using Enterprise.Automation.TestFacades.Dlp;

    using Enterprise.Backup.MetadataStore.Internal;

    using Enterprise.Scanning.Dlp;

    #region Using Directives

#endregion

    /// <summary>
    /// Represents Fingerprinting category test facade which used to implement end to end quote fingerprinting category scenarios. 
    /// </summary>
    /// <seealso cref="IDlpQuoteFingerprintingCategoryDetectTestFacade" />
    public sealed class DlpQuoteFingerprintingCategoryDetectTestFacade
        : DlpFingerprintCategoryDetectTestFacadeBase<QuoteFingerprintCategoryImportSettings>, 
            IDlpQuoteFingerprintingCategoryDetectTestFacade
    {
        /// <summary>
        /// The _reactive events receiver.
        /// </summary>
        private readonly ReactiveEventsReceiver _reactiveEventsReceiver;

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DlpQuoteFingerprintingCategoryDetectTestFacade"/> class.
        /// </summary>
        /// <param name="fingerprintCategoryManagerClient">The fingerprint category manager client.</param>
        /// <param name="policyCreator">The policy creator.</param>
        /// <param name="sampleScanner">The sample scanner.</param>
        public DlpQuoteFingerprintingCategoryDetectTestFacade(
            IFingerprintCategoryManagerClient<QuoteFingerprintCategoryImportSettings> fingerprintCategoryManagerClient, 
            IDlpPolicyCreatorTestFacade policyCreator, 
            IDlpSampleScannerTestFacade sampleScanner,
            IServiceManualTimeController timeController, 
            ReactiveEventsReceiver reactiveEventsReceiver,
            IEventWaiter eventWaiter)
            : base(fingerprintCategoryManagerClient, policyCreator, sampleScanner, timeController, reactiveEventsReceiver, eventWaiter)
        {
            // The base class receives the same receiver; this copy is kept so CreateSingleIncident
            // can wait for the backup metadata event, which the base facade does not do here.
            _reactiveEventsReceiver = reactiveEventsReceiver;
        }

        #endregion

        #region IDlpQuoteFingerprintingCategoryDetectTestFacade Members

        /// <summary>
        /// Runs quote fingerprinting category detection test on a specified directory with samples.
        /// </summary>
        /// <param name="pathToSamples">Directory for fingerprint documents and samples.</param>
        public void RunTest(string pathToSamples)
        {
            // Only paths are built here; nothing checks that the files exist, so a missing sample
            // surfaces later as a scan or import failure inside the test case.
            QuoteSamples quoteSamples = new QuoteSamples(pathToSamples);

            // The category starts with the English document only (last argument), so the first
            // three checks run against a one-document category before the update adds the Russian
            // document.
            RunTestCaseUsingFingerprintCategoryAndPolicyWithUpdating(
                settingsForUpdate =>
                    {
                        // The English text sample and the English docx sample must both match the
                        // English document, which shows that detection does not depend on the
                        // sample's file format.
                        Asserts.IsFalse(
                            IsFileClean(quoteSamples.EnTxtSamplePath),
                            "Same document should be detected by quote fingerprinting category.");
                        Asserts.IsFalse(
                            IsFileClean(quoteSamples.EnDocxSamplePath),
                            "Same document with other format should be detected by quote fingerprinting  category.");
                        // The Russian sample is expected to pass only while the Russian document
                        // is not registered; it is checked again after the update and must then be
                        // detected.
                        Asserts.IsTrue(
                            IsFileClean(quoteSamples.RuSamplePath),
                            "Total different document should not be detected by quote fingerprinting  category.");

                        // This replaces the document set with both documents, so the checks below
                        // depend on the update finishing before any scan runs.
                        UpdateCategoryAndChangeDocuments(
                            settingsForUpdate, new[] { quoteSamples.EnDocumentPath, quoteSamples.RuDocumentPath });

                        Asserts.IsFalse(
                            IsFileClean(quoteSamples.EnTxtSamplePath),
                            "Document from quote fingerprinting  documents should be detected.");
                        Asserts.IsFalse(
                            IsFileClean(quoteSamples.RuSamplePath),
                            "Document from quote fingerprinting  documents should be detected.");
                        Asserts.IsFalse(
                            IsFileClean(quoteSamples.EnDocxSamplePath),
                            "Document from quote fingerprinting  documents with other format should be detected.");
                        // The Chinese sample matches neither registered document, so it must stay
                        // clean even with two documents in the category.
                        Asserts.IsTrue(
                            IsFileClean(quoteSamples.CnSamplePath),
                            "Total different document should not be detected by multiple documents quote fingerprinting  category.");
                    }, 
                new[] { quoteSamples.EnDocumentPath });
        }

        /// <summary>
        /// Runs quote fingerprinting category add and remove test on a specified directory with samples.
        /// </summary>
        /// <param name="pathToSamples">Directory for fingerprint documents and samples.</param>
        public void RunAddRemoveFilesTest(string pathToSamples)
        {
            QuoteSamples quoteSamples =
                new QuoteSamples(pathToSamples);

            // The English and Russian documents are what gets added and removed, and the Russian
            // sample is the probe whose detection must follow whether the Russian document is
            // registered.
            RunAddRemoveFilesTest(
                quoteSamples.EnDocumentPath, quoteSamples.RuDocumentPath, quoteSamples.RuSamplePath);
        }

        /// <summary>
        /// Runs detection threshold test for quote fingerprinting category.
        /// </summary>
        /// <param name="pathToSamples">Directory for fingerprint documents and samples.</param>
        public void RunThresholdTest(string pathToSamples)
        {
            // Every file in SourceData is one reference document; a target sample's Name is the
            // file name, without its extension, of the source document it is checked against.
            var sourceSamples = Directory.GetFiles(Path.Combine(pathToSamples, "SourceData"));
            var targetSamples = Directory.GetFiles(Path.Combine(pathToSamples, "TargetData"))
                .Select(sample => new QuoteCategoryThresholdTargetSample(sample)).ToArray();

            // First throws if SourceData is empty, so the test needs at least one source document.
            string firstSample = sourceSamples.First();
            // The first source is registered when the category is created, so the loop covers only
            // the rest; with one source the loop does nothing.
            sourceSamples = sourceSamples.Skip(1).ToArray();

            RunTestCaseUsingFingerprintCategoryAndPolicyWithUpdating(
                settingsForUpdate =>
                    {
                        // Step1: add one source file and update all tests for this source with different thresholds.
                        RunThresholdCasesForSourceFile(settingsForUpdate,
                            targetSamples.Where(sample => sample.Name == Path.GetFileNameWithoutExtension(firstSample)));

                        // Each pass swaps the category to a single source document, so each target
                        // is checked against its own source alone and not against those registered
                        // earlier.
                        foreach (string sourceSample in sourceSamples)
                        {
                            // Step2: remove old source and add current one. Configure all test for this sample.
                            UpdateCategoryAndChangeDocuments(settingsForUpdate, new[] { sourceSample });

                            // Sources with no matching targets still cause a category update but
                            // run no checks.
                            RunThresholdCasesForSourceFile(settingsForUpdate,
                                targetSamples.Where(sample => sample.Name == Path.GetFileNameWithoutExtension(sourceSample)));
                        }
                    }, 
                    // initially only first sample is added to the category.
                    new[] { firstSample });
        }

        /// <summary>
        /// Produces one incident: the sample must be detected, then the wait ensures the incident's
        /// backup metadata has been stored before the test case is torn down.
        /// </summary>
        public void CreateSingleIncident(string fingerprintDocumentPath, string samplePath)
        {
            this.RunTestCaseUsingFingerprintCategoryAndPolicy(
                           () =>
                           {
                               Asserts.IsFalse(
                                   IsFileClean(samplePath),
                                   "Same document should be detected by quote fingerprinting category.");

                               // This blocks until the "Backup" source reports MetadataInserted;
                               // if that event never arrives, the outcome depends on the waiter's
                               // own timeout.
                               _reactiveEventsReceiver.WaitForReactiveEvent("Backup", AsynchronousMetadataInserter.MetadataInserterEvents.MetadataInserted);
                           },
                           new[] { fingerprintDocumentPath });
        }

        #endregion

        #region overridden protected methods

        /// <summary>
        /// Fingerprints the category categories updated event.
        /// </summary>
        /// <value>The fingerprint category categories updated event.</value>
        protected override FingerprintCategoryEvents LocalCategoriesUpdatedEvent
        {
            get
            {
                // The base facade uses this to tell apart the quote category's update events from
                // those of other fingerprint category kinds.
                return FingerprintCategoryEvents.QuoteCategoriesUpdated;
            }
        }

        /// <summary>
        /// Fingerprints the category databases updated event.
        /// </summary>
        /// <value>The fingerprint category databases updated event.</value>
        protected override FingerprintCategoryEvents LocalDatabasesUpdatedEvent
        {
            get
            {
                return FingerprintCategoryEvents.QuoteDatabasesUpdated;
            }
        }

        /// <summary>
        /// Fingerprints the category settings was applied event.
        /// </summary>
        /// <value>The fingerprint category settings was applied event.</value>
        protected override FingerprintCategoryEvents SettingsWasAppliedEvent
        {
            get
            {
                return FingerprintCategoryEvents.QuoteSettingsWasApplied;
            }
        }

        /// <summary>
        /// Creates the category settings.
        /// </summary>
        /// <param name="id">The category ID.</param>
        /// <param name="name">The name.</param>
        /// <returns>Category settings.</returns>
        protected override QuoteFingerprintCategoryImportSettings CreateImportSettings(Guid id, string name)
        {
            // The Guid constructor marks the settings as a new category and sets the recommended
            // threshold, so new test categories start at 4 hashes.
            return new QuoteFingerprintCategoryImportSettings(id) { Name = name };
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs the detection threshold test cases for specified source document.
        /// </summary>
        /// <param name="settingsForUpdate">The settings for update.</param>
        /// <param name="targetSamples">The target samples.</param>
        private void RunThresholdCasesForSourceFile(
            QuoteFingerprintCategoryImportSettings settingsForUpdate, IEnumerable<QuoteCategoryThresholdTargetSample> targetSamples)
        {
            foreach (var targetSample in targetSamples)
            {
                ContextManager.ExecuteUsingContext(
                    string.Format("Quote threshold test with sample {0}_{1}_{2}", targetSample.Name, targetSample.ThresholdLevel, targetSample.MustBeDetected),
                    () =>
                        {
                            // The category is updated only when the threshold changes, which
                            // avoids a round-trip update for consecutive targets that share one
                            // level. This relies on the targets being grouped by level;
                            // interleaved levels cause one update per change.
                            if (settingsForUpdate.DetectionThresholdInHashesCount != targetSample.ThresholdLevel)
                            {
                                settingsForUpdate.DetectionThresholdInHashesCount = targetSample.ThresholdLevel;
                                UpdateCategory(settingsForUpdate);
                            }

                            // Clean and MustBeDetected are opposites, so a target with
                            // MustBeDetected true passes only when the scan reports it as not
                            // clean at the current threshold.
                            Asserts.AreEquals(
                                IsFileClean(targetSample.SamplePath), 
                                !targetSample.MustBeDetected,
                                string.Format("Sample {0} has wrong detection result ", targetSample.SamplePath) +
                                string.Format("with threshold {0}.", targetSample.ThresholdLevel));
                        });
            }
        }

        #endregion

        /// <summary>
        /// Represents quote samples.
        /// </summary>
        private sealed class QuoteSamples
        {
            #region Fields

            /// <summary>
            /// Path for en txt document.
            /// </summary>
            private readonly string enDocumentPath;

            /// <summary>
            /// Path for ru docx document.
            /// </summary>
            private readonly string ruDocumentPath;

            /// <summary>
            /// Path for en txt sample.
            /// </summary>
            private readonly string enTxtSamplePath;

            /// <summary>
            /// Path for en docx sample.
            /// </summary>
            private readonly string enDocxSamplePath;

            /// <summary>
            /// Path for ru sample.
            /// </summary>
            private readonly string ruSamplePath;

            /// <summary>
            /// Path for cn sample.
            /// </summary>
            private readonly string cnSamplePath;

            #endregion

            #region Constructors and Destructors

            /// <summary>
            /// Initializes a new instance of the <see cref="QuoteSamples"/> class.
            /// </summary>
            /// <param name="pathToSamples">Directory for fingerprint documents and samples.</param>
            public QuoteSamples(string pathToSamples)
            {
                // These fixed file names are the layout the sample directory must have; renaming
                // any of them on disk breaks the test.
                this.enDocumentPath = Path.Combine(pathToSamples, "fingerprint_document_en.txt");
                this.ruDocumentPath = Path.Combine(pathToSamples, "fingerprint_document_ru.docx");
                this.enTxtSamplePath = Path.Combine(pathToSamples, "fingerprint_document_en_txt.eml");
                this.enDocxSamplePath = Path.Combine(pathToSamples, "fingerprint_document_en_docx.eml");
                this.ruSamplePath = Path.Combine(pathToSamples, "fingerprint_document_ru.eml");
                this.cnSamplePath = Path.Combine(pathToSamples, "fingerprint_document_cn.eml");
            }

            #endregion
            #region Properties

            /// <summary>
            /// Gets the en document path.
            /// </summary>
            /// <value>The en document path.</value>
            public string EnDocumentPath
            {
                get
                {
                    return this.enDocumentPath;
                }
            }

            /// <summary>
            /// Gets the ru document path.
            /// </summary>
            /// <value>The ru document path.</value>
            public string RuDocumentPath
            {
                get
                {
                    return this.ruDocumentPath;
                }
            }

            /// <summary>
            /// Gets the en TXT sample path.
            /// </summary>
            /// <value>The en TXT sample path.</value>
            public string EnTxtSamplePath
            {
                get
                {
                    return this.enTxtSamplePath;
                }
            }

            /// <summary>
            /// Gets the en DOCX sample path.
            /// </summary>
            /// <value>The en DOCX sample path.</value>
            public string EnDocxSamplePath
            {
                get
                {
                    return this.enDocxSamplePath;
                }
            }

            /// <summary>
            /// Gets the ru sample path.
            /// </summary>
            /// <value>The ru sample path.</value>
            public string RuSamplePath
            {
                get
                {
                    return this.ruSamplePath;
                }
            }

            /// <summary>
            /// Gets the cn sample path.
            /// </summary>
            /// <value>The cn sample path.</value>
            public string CnSamplePath
            {
                get
                {
                    return this.cnSamplePath;
                }
            }
            #endregion
        }
    }
}
