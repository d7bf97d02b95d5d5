/*
 * Adds a detection threshold, counted in hashes, to the fingerprint category settings view model
 * and flags each file whose hash count falls below it. The flags are computed in the constructor
 * and again whenever the threshold is set. The setter then calls OnPropertiesChanged, and a
 * summary property reports whether any file is flagged.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    #region using...

    using System.Linq;

    using Enterprise.Common.Collections;

    #endregion

    /// <summary>
    /// Provides data binding functionality for quote category settings.
    /// </summary>
    public sealed class QuoteFingerprintCategorySettingsViewModel : DlpFingerprintCategorySettingsViewModel
    {
        private readonly QuoteFingerprintCategoryImportSettings _quoteImportSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteFingerprintCategorySettingsViewModel"/> class.
        /// </summary>
        public QuoteFingerprintCategorySettingsViewModel(
            QuoteFingerprintCategoryImportSettings categoryImportSettings,
            DlpFingerprintCategorySettingsViewModelArguments arguments)
            : base(categoryImportSettings, arguments)
        {
            // This typed reference must be stored before the flags are computed, because the
            // threshold getter reads it.
            _quoteImportSettings = categoryImportSettings;
            InitializeFilesHashesCountLimitCrossing();
        }

        /// <summary>
        /// Detection threshold in hashes count.
        /// </summary>
        public int DetectionThresholdInHashesCount
        {
            get
            {
                return _quoteImportSettings.DetectionThresholdInHashesCount;
            }

            set
            {
                _quoteImportSettings.DetectionThresholdInHashesCount = value;
                InitializeFilesHashesCountLimitCrossing();
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Does files with hashes count less then threshold exist.
        /// </summary>
        public bool DoesFilesWithHashesCountLessThenThresholdExist
        {
            get
            {
                // Reads the stored flags, so it reflects the last recomputation rather than live
                // hash counts.
                return Files.Any(file => file.HashesCountLessThenLimit);
            }
        }

        private void InitializeFilesHashesCountLimitCrossing()
        {
            Files.ForEach(
                file =>
                    {
                        // A file with zero hashes counts as new and is never flagged; with
                        // threshold 10, a file with 4 hashes is flagged, and files with 0 or 12
                        // are not.
                        file.HashesCountLessThenLimit = !IsNewFile(file) &&
                                                        file.HashesCount < DetectionThresholdInHashesCount;
                    });
        }

        private static bool IsNewFile(DlpFingerprintInputFileViewModel fileViewModel)
        {
            return fileViewModel.HashesCount == 0;
        }
    }
}
