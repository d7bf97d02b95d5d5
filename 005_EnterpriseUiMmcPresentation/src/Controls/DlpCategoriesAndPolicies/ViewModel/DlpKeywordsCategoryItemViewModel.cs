/*
 * Item view model for a keywords DLP category. It plugs a keywords caption provider into the
 * shared editable-category base and resolves its category from the settings container by id.
 */
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
	public class DlpKeywordsCategoryItemViewModel : DlpEditableCategoryItemViewModel<IDlpKeywordsCategory>
	{
		#region public

		public DlpKeywordsCategoryItemViewModel(IDlpCategory category, IEnumerable<DlpPolicyItemViewModel> dlpPolicies,
			DlpEditableCategoryItemViewModelArguments<IDlpKeywordsCategory> arguments, IResourceProvider resourceProvider)
			: base(category, dlpPolicies, arguments, new KeywordsCategoryCaptionProvider(resourceProvider))
		{
			// Runs during construction, so the base constructor must already have set Arguments
			// and Category. The comment is copied once and is not refreshed here.
			CategoryPreviewDescription = GetCategory().Comment;
		}

		#endregion

		#region protected

		protected sealed override IDlpKeywordsCategory GetCategory()
		{
			// Looks the category up by id on every call. Single throws if no keywords category, or
			// more than one, has that id.
			return Arguments.DlpSettingsContainer.KeywordsCategoryList.Items.Single(category => category.Id == Category.Id);
		}

		#endregion
	}
}
