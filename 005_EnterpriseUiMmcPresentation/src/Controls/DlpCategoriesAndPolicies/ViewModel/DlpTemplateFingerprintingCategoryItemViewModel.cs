/*
 * Presents one template fingerprinting category as a list item by finding its matching category
 * record in the settings container by id. The constructor passes that record's Comment to the
 * base. The two percent properties rebuild import settings from the same record on every read, so
 * they follow the container's current state rather than a snapshot taken at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class DlpTemplateFingerprintingCategoryItemViewModel
        : DlpFingerprintCategoryItemViewModel<TemplateFingerprintCategoryImportSettings>
    {
        /// <summary>
        /// The 250 passed here becomes the minimal data limit that the status provider puts into
        /// the not-enough-data message. The category lookup runs during base construction, so an id
        /// that is missing from the container makes construction itself fail.
        /// </summary>
        public DlpTemplateFingerprintingCategoryItemViewModel(
            IDlpCategory category,
            IEnumerable<DlpPolicyItemViewModel> dlpPolicies,
            DlpFingerprintCategoryItemViewModelArguments
            <TemplateFingerprintCategoryImportSettings> arguments,
            IResourceProvider resourceProvider,
            IFormatProvider formatProvider)
            : base(
                category,
                dlpPolicies,
                arguments,
                formatProvider,
                new TemplateFingerprintingCategoryCaptionProvider(resourceProvider),
                GetFingerprintCategory(arguments, category).Comment,
                new FingerprintOperationStatusDescriptionProvider(
                    arguments.ResourceProvider,
                    250))
        {}

        public int MatchingMinPercent
        {
            get { return GetFingerprintImportSettings().MatchingMinPercent; }
        }

        public int MatchingMaxPercent
        {
            get { return GetFingerprintImportSettings().MatchingMaxPercent; }
        }

        protected override TemplateFingerprintCategoryImportSettings GetFingerprintImportSettings()
        {
            return
                new TemplateFingerprintCategoryImportSettings(
                    GetFingerprintCategory(Arguments, Category));
        }

        private static IDlpTemplateFingerprintingCategory GetFingerprintCategory(
            DlpCategoryItemViewModelArguments arguments,
            IDlpCategory selectedCategory)
        {
            // Single throws if no item, or more than one item, in the list has the category's id,
            // so the id must be present exactly once.
            return
                arguments.DlpSettingsContainer.TemplateFingerprintingCategoryList.Items
                         .Single(category => category.Id == selectedCategory.Id);
        }
    }
}
