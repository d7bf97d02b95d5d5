/*
 * Specializes the generic fingerprint category manager client for quote fingerprinting. The quote
 * category manager, the dependency deleter and the resource provider are passed unchanged to the
 * base class. Its one override turns import settings into the category settings the base class
 * works with.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    #region using...

    using Enterprise.Common.Localizing;
    using Enterprise.Scanning.Common.Dlp.Fingerprinting;
    using Enterprise.Scanning.Dlp;

    #endregion

    /// <summary>
    /// Provides client functionality for QuoteFingerprintCategoryManager.
    /// </summary>
    public sealed class QuoteFingerprintCategoryManagerClient
        : FingerprintCategoryManagerClient<QuoteFingerprintCategoryImportSettings, QuoteFingerprintCategorySettings>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteFingerprintCategoryManagerClient" /> class.
        /// </summary>
        public QuoteFingerprintCategoryManagerClient(
            IQuoteFingerprintingCategoryManager fingerprintCategoryManager,
            IDlpCategoryDependenciesDeleter dlpCategoryDependenciesDeleter,
            IResourceProvider resourceProvider)
            : base(fingerprintCategoryManager, dlpCategoryDependenciesDeleter, resourceProvider)
        {
        }

        /// <summary>
        /// Creates the category settings.
        /// </summary>
        protected override QuoteFingerprintCategorySettings CreateCategorySettings(
            QuoteFingerprintCategoryImportSettings settings)
        {
            // Carries category id, name, comment, detection threshold and files from the import
            // settings into a new settings object, with no checks or changes.
            return new QuoteFingerprintCategorySettings(
                settings.CategoryId,
                settings.Name,
                settings.Comment,
                settings.DetectionThresholdInHashesCount,
                settings.Files);
        }
    }
}
