/*
 * Captions Sdf categories by passing their localized description to the shared base, which joins
 * it with each category's name.
 */
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind
{
	public sealed class SdfCategoryCaptionProvider: UserCategoryCaptionProvider
	{
		public SdfCategoryCaptionProvider(IResourceProvider resourceProvider): base(resourceProvider, EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_SdfCategory(resourceProvider))
		{}
	}
}
