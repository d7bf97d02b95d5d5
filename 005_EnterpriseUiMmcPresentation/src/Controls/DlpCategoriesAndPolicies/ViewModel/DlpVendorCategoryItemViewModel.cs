/*
 * View model for one vendor category row, which it finds by id among the container's vendor
 * categories. The row cannot be removed. It shows two lists of subcategory names, included and
 * excluded, split by the container's disabled-subcategory ids and passed through
 * CoerceItemsQuantity. Both lists are rebuilt in the constructor, after Edit and after
 * UpdateProperties, so they follow the container rather than keeping a copy. Editing is delegated
 * to the compliance category editor together with this row's help topic.
 */
using System;
using System.Collections.Generic;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using JetBrains.Annotations;
using System.Linq;
using Enterprise.Ui.Mmc.Presentation.Helpers;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Defines the view model for partner category.
    /// </summary>
    public sealed class DlpVendorCategoryItemViewModel: DlpCategoryItemViewModelBase
    {
        public DlpVendorCategoryItemViewModel([NotNull] IDlpCategory category, [NotNull] IEnumerable<DlpPolicyItemViewModel> dlpPolicies,
                                              [NotNull] DlpCategoryItemViewModelArguments arguments, 
                                              [NotNull] DlpComplianceCategoryEditor complianceCategoryEditor, [NotNull] string helpTopic)
            :base(category, dlpPolicies, arguments, new VendorCategoryCaptionProvider())
        {
            _arguments = arguments;
            _complianceCategoryEditor = complianceCategoryEditor;
            _helpTopic = helpTopic;

            // Captured once at construction; later refreshes update only the subcategory lists.
            CategoryPreviewDescription = GetVendorCategory().FullDescription;
            UpdateSubcategories();
        }

        [NotNull] private readonly DlpCategoryItemViewModelArguments _arguments;
        [NotNull] private readonly DlpComplianceCategoryEditor _complianceCategoryEditor;
        [NotNull] private readonly string _helpTopic;
        /// <summary>
        /// Both lists stay null only until UpdateSubcategories runs at the end of the constructor.
        /// </summary>
        [CanBeNull] private IEnumerable<string> _includedSubcategories;
        [CanBeNull] private IEnumerable<string> _excludedSubcategories;

        /// <summary>
        /// Always false, matching the empty RemoveInternal below.
        /// </summary>
        public override bool CanBeRemoved
        {
            get { return false; }
        }

        /// <summary>
        /// Collection of included subcategories.
        /// </summary>
        [CanBeNull]
        public IEnumerable<string> IncludedSubcategories
        {
            get { return _includedSubcategories; }
            set
            {
                _includedSubcategories = value;
                // Raised on every assignment, so each UpdateSubcategories call raises it twice:
                // once per list.
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Collection of excluded subcategories.
        /// </summary>
        [CanBeNull]
        public IEnumerable<string> ExcludedSubcategories
        {
            get { return _excludedSubcategories; }
            set
            {
                _excludedSubcategories = value;
                OnPropertiesChanged();
            }
        }

        public override void Edit()
        {
            // The lists are recomputed after the editor returns, so any change it made to the
            // container's disabled list shows up in them.
            _complianceCategoryEditor.EditCategory(GetVendorCategory(), _helpTopic);
            UpdateSubcategories();
        }

        public override void UpdateProperties(DlpCategoryItemViewModelBase source)
        {
            // After the base copy, the lists are rebuilt from the container by this row's own id,
            // not copied from source.
            base.UpdateProperties(source);
            UpdateSubcategories();
        }

        /// <summary>
        /// Empty on purpose: this row offers no removal.
        /// </summary>
        protected override void RemoveInternal()
        {
        }

        private void UpdateSubcategories()
        {
            // One disabled-id set feeds both filters, so every subcategory lands in exactly one
            // list. For example, with A (id 1), B (id 2) and C (id 3) and disabled ids {2}, the
            // lists are Included [A, C] and Excluded [B], each then passed through
            // CoerceItemsQuantity.
            var disabledSubcategoriesIds = _arguments.DlpSettingsContainer.DisabledSubcategoryList.Items;
            var vendorCategory = GetVendorCategory();
            IncludedSubcategories = vendorCategory.Subcategories.Where(subcategory => !disabledSubcategoriesIds.Contains(subcategory.Id))
                                                        .Select(subcategory => subcategory.Name)
                                                        .CoerceItemsQuantity(_arguments.ResourceProvider, _arguments.FormatProvider);
            ExcludedSubcategories = vendorCategory.Subcategories.Where(subcategory => disabledSubcategoriesIds.Contains(subcategory.Id))
                                                        .Select(subcategory => subcategory.Name)
                                                        .CoerceItemsQuantity(_arguments.ResourceProvider, _arguments.FormatProvider);
        }

        private DlpSubcategorizedComplianceCategory GetVendorCategory()
        {
            // Single throws unless exactly one vendor category has this id.
            return Arguments.DlpSettingsContainer.GetVendorCategories()
                        .Single(category => category.Id == Category.Id);
        }
    }
}
