/*
 * Base for the caption providers of user categories. Each subclass supplies its localized
 * description once, through the constructor.
 */
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.CategoriesKind
{
	public abstract class UserCategoryCaptionProvider: ICategoryCaptionProvider
	{
		private readonly IResourceProvider _resourceProvider;
		private readonly string _categoryDescription;

		protected UserCategoryCaptionProvider(IResourceProvider resourceProvider, string categoryDescription)
		{
			_resourceProvider    = resourceProvider;
			_categoryDescription = categoryDescription;
		}

		/// <summary>
		/// On every call, formats the stored description and the category's Name through the
		/// localized caption template; nothing is cached.
		/// </summary>
		public string GetCategoryCaption(IDlpCategory category)
		{
			return(EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_CaptionTemplate(_resourceProvider, _categoryDescription, category.Name));
		}
	}
}
