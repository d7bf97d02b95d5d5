using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
	public partial class DlpPoliciesLoader<TPolicy, TPolicySubset>
	{
		/// <summary>
		/// The stored policies of the category, in their stored order.
		/// </summary>
		protected IEnumerable<TPolicy> GetCategoryPolicies(Guid categoryId)
		{
			return RemoteStorage.Load<TPolicySubset>().Items.Where(policy => policy.CategoryId == categoryId).ToArray();
		}
	}
}
