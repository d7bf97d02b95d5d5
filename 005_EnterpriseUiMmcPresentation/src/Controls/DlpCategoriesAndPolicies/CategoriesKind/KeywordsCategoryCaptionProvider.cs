/*
 * Captions keyword categories by handing the localized keywords-category description to the shared
 * base, which combines it with each category's name.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind
{
	public sealed class KeywordsCategoryCaptionProvider: UserCategoryCaptionProvider
	{
		public KeywordsCategoryCaptionProvider(IResourceProvider resourceProvider): base(resourceProvider, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_KeywordsCategory(resourceProvider))
		{}
	}
}
