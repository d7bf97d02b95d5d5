/*
 * View model for one SDF category row that keeps no copy of the category's data. It looks the
 * category up by id in the settings container whenever it needs it, so the thresholds always
 * reflect the container's current state. Editing passes import settings for the category to the
 * import performer and then raises change notifications for both thresholds. Removal goes through
 * the SDF category manager client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;
using JetBrains.Annotations;
using System.Globalization;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Defines the view model for Sdf-category.
    /// </summary>
    public sealed class DlpSdfCategoryItemViewModel: DlpCategoryItemViewModelBase
    {
        public DlpSdfCategoryItemViewModel([NotNull] IDlpCategory category, [NotNull] IEnumerable<DlpPolicyItemViewModel> dlpPolicies,
                                           [NotNull] DlpSdfCategoryItemViewModelArguments arguments, [NotNull] IResourceProvider resourceProvider)
            : base(category, dlpPolicies, arguments.BaseArguments, new SdfCategoryCaptionProvider(resourceProvider))
        {
            _arguments = arguments;
            // The preview description is read once here; Edit does not refresh it.
            CategoryPreviewDescription = GetSdfCategory().Comment;
        }

        [NotNull] private readonly DlpSdfCategoryItemViewModelArguments _arguments;

        [NotNull]
        public string RowsDetectThreshold
        {
            // Invariant culture keeps the digit text the same whatever the user's regional
            // settings are.
            get { return GetSdfCategory().RowsDetectThreshold.ToString(CultureInfo.InvariantCulture); }
        }

        [NotNull]
        public string ColumnsDetectThreshold
        {
            get { return GetSdfCategory().ColumnsDetectThreshold.ToString(CultureInfo.InvariantCulture); }
        }

        public override void Edit()
        {
            // Import settings are built from the category's current container entry, and the base
            // arguments' OnSuccessEdit callback is handed to the performer.
            _arguments.UiCategoryImportPerformer.UpdateCategory(new DlpSdfCategoryImportSettings(GetSdfCategory()),
                                                                _arguments.BaseArguments.OnSuccessEdit);
            // Raised after UpdateCategory returns, so bindings re-read both thresholds from the
            // container.
            this.InvokePropertyChanged(() => RowsDetectThreshold);
            this.InvokePropertyChanged(() => ColumnsDetectThreshold);
        }

        protected override void RemoveInternal()
        {
            _arguments.CategoryManagerClient.RemoveCategory(Category.Id);
        }

        private IDlpSdfCategory GetSdfCategory()
        {
            // Single throws if no category, or more than one, has this id, so the row must still
            // exist exactly once in the SDF category list.
            return Arguments.DlpSettingsContainer.SdfCategoryList.Items.Single(category => category.Id == Category.Id);
        }
    }
}
