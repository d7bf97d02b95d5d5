/*
 * Specializes the fingerprint category manager client for template categories. All three
 * dependencies go to the base client unchanged. The one override turns template import settings
 * into template category settings.
 */
using Enterprise.Scanning.Common.Dlp.Fingerprinting;
using Enterprise.Scanning.Dlp;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class TemplateFingerprintCategoryManagerClient :
        FingerprintCategoryManagerClient<TemplateFingerprintCategoryImportSettings, TemplateFingerprintCategorySettings>
    {
        public TemplateFingerprintCategoryManagerClient(
            IFingerprintCategoryManager<TemplateFingerprintCategorySettings> fingerprintCategoryManager, IDlpCategoryDependenciesDeleter dlpCategoryDependenciesDeleter,
            IResourceProvider resourceProvider)
            : base(fingerprintCategoryManager, dlpCategoryDependenciesDeleter, resourceProvider)
        {
        }

        protected override TemplateFingerprintCategorySettings CreateCategorySettings(TemplateFingerprintCategoryImportSettings settings)
        {
            // Every value is copied as is from the import settings. Argument order matters: the
            // minimum percent comes before the maximum, and Files is passed last.
            return new TemplateFingerprintCategorySettings(settings.CategoryId, settings.Name, settings.Comment,
                settings.MatchingMinPercent, settings.MatchingMaxPercent, settings.Files);
        }
    }
}
