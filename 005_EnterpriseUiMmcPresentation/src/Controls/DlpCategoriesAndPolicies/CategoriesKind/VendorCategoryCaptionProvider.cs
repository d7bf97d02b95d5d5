/*
 * Captions vendor categories with the category's own Name, returned unchanged and without
 * localization.
 */
using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind
{
	public class VendorCategoryCaptionProvider: ICategoryCaptionProvider
	{
		public string GetCategoryCaption(IDlpCategory category)
		{
			return(category.Name);
		}
	}
}
