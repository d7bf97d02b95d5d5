/*
 * Specializes the fingerprint category item for quote fingerprinting categories, resolving the
 * full category from the DLP settings container by the id of the category it was given. That
 * lookup runs during construction to get the preview description and again on every settings
 * request, so the threshold and the file names follow the container's current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class DlpQuoteFingerprintingCategoryItemViewModel : DlpFingerprintCategoryItemViewModel<QuoteFingerprintCategoryImportSettings>
    {
        public DlpQuoteFingerprintingCategoryItemViewModel(
                IDlpCategory category, 
                IEnumerable<DlpPolicyItemViewModel> dlpPolicies, 
                DlpFingerprintCategoryItemViewModelArguments<QuoteFingerprintCategoryImportSettings> arguments, 
                IResourceProvider resourceProvider, 
                IFormatProvider formatProvider
            )
            : base(category, dlpPolicies, arguments, formatProvider, new QuoteFingerprintingCategoryCaptionProvider(resourceProvider), ((IDlpUserCategory)_getFingerprintCategory(arguments, category)).Comment, new FingerprintOperationStatusDescriptionProvider(arguments.ResourceProvider, 1000))
        {
            _resourceProvider = resourceProvider;
        }

        public string DetectionThresholdHeaderWithValue
        {
            get
            {
                // The label and the value are joined with two spaces, so a label "Threshold" and a
                // count of 20 render as "Threshold  20".
                return $"{EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_QuoteCategoryDetectionThresholdInHashesCount(_resourceProvider)}  " +
                       $"{DetectionThresholdInHashesCount}";
            }
        }

        protected override QuoteFingerprintCategoryImportSettings GetFingerprintImportSettings()
        {
            return new QuoteFingerprintCategoryImportSettings(_getFingerprintCategory(Arguments, Category));
        }

        private static IDlpQuoteFingerprintingCategory _getFingerprintCategory(DlpCategoryItemViewModelArguments arguments, IDlpCategory selectedCategory)
        {
            // Single throws unless exactly one category in the list has the id, so a missing or
            // duplicated id fails here rather than later.
            var fingerprintCategory = arguments.DlpSettingsContainer.QuoteFingerprintingCategoryList.Items
                .Single(category => category.Id == selectedCategory.Id);

            return fingerprintCategory;
        }

        /// <summary>
        /// Builds new import settings on each read, which repeats the container lookup.
        /// </summary>
        int DetectionThresholdInHashesCount => GetFingerprintImportSettings().DetectionThresholdInHashesCount;

        private readonly IResourceProvider _resourceProvider;
    }
}
