/*
 * Specializes the generic category-item factory for the product's policy type. The constructor
 * only passes through to the base the shared arguments, the editor arguments for keyword, SDF,
 * quote and template fingerprint categories, and the compliance editor. The one override chooses
 * the preview view model that is built for a policy. Any other product-specific behaviour belongs
 * in further overrides of the base's hooks.
 */
using System;
using Configuration.SecurityForExchange.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Makes the tree's items of the categories with the product's policies, each policy with its preview.
    /// </summary>
    public sealed class RenviliaDlpCategoryItemViewModelFactory : DlpCategoryItemViewModelFactory<IRenviliaDlpPolicy>
    {
        public RenviliaDlpCategoryItemViewModelFactory(
            IPolicySettingsManager policySettingsManager,
            IResourceProvider resourceProvider,
            IFormatProvider formatProvider,
            DlpCategoryItemViewModelArguments commonArguments,
            DlpEditableCategoryItemViewModelArguments<IDlpKeywordsCategory> keywordCategoryArguments,
            DlpSdfCategoryItemViewModelArguments dlpSdfCategoryItemViewModelArguments,
            DlpFingerprintCategoryItemViewModelArguments<QuoteFingerprintCategoryImportSettings> dlpQuoteCategoryItemViewModelArguments,
            DlpFingerprintCategoryItemViewModelArguments<TemplateFingerprintCategoryImportSettings> dlpTemplateCategoryItemViewModelArguments,
            DlpComplianceCategoryEditor dlpComplianceCategoryEditor)
            : base(policySettingsManager, resourceProvider, formatProvider, commonArguments, keywordCategoryArguments,
                dlpSdfCategoryItemViewModelArguments, dlpQuoteCategoryItemViewModelArguments, dlpTemplateCategoryItemViewModelArguments,
                dlpComplianceCategoryEditor)
        {
        }

        /// <summary>
        /// The base class calls this hook. Each call returns a new preview that wraps the given
        /// policy, and nothing is cached.
        /// </summary>
        protected override IDlpPolicyPreviewViewModel CreatePolicyPreviewViewModel(IRenviliaDlpPolicy policy)
        {
            return new RenviliaDlpPolicyPreviewViewModel(policy);
        }
    }
}
