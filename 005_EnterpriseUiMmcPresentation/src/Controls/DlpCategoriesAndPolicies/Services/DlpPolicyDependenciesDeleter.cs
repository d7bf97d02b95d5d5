/*
 * Category-deletion cleanup for one policy type. It runs as a single Modify call on the
 * TPolicySubset configuration subset, which removes every policy whose CategoryId matches the
 * category.
 */
using System;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Scanning.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Removes what depends on a removed category: its policies.
    /// </summary>
    public sealed class DlpPolicyDependenciesDeleter<TPolicy, TPolicySubset> : IDlpCategoryDependenciesDeleter
        where TPolicy : IDlpPolicy
        where TPolicySubset : IDlpPolicySubset<TPolicy>
    {
        private readonly IConfigurationManager _configurationManager;

        public DlpPolicyDependenciesDeleter(IConfigurationManager configurationManager)
        {
            _configurationManager = configurationManager;
        }

        public void DeleteDependencies(Guid categoryId)
        {
            _configurationManager.Modify<TPolicySubset>(subset =>
            {
                // Walks backwards so that RemoveAt does not shift the items still to be checked. A
                // forward loop would skip the item after each removed one.
                for (int index = subset.Items.Count - 1; index >= 0; index--)
                {
                    if (subset.Items[index].CategoryId == categoryId)
                    {
                        subset.Items.RemoveAt(index);
                    }
                }
            });
        }
    }
}
