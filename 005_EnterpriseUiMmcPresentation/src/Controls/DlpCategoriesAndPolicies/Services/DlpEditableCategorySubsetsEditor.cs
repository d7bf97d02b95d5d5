/*
 * Adds, updates and removes DLP categories kept in a configuration subset of type
 * TCategoryListSubset, making each change inside a Modify callback on the configuration manager.
 * Update and removal find the category by Id with Single, so they expect exactly one item with
 * that Id. Removal first asks the dependencies deleter to clear what refers to the category, and
 * only then takes the item out of the list.
 */
using System;
using System.Linq;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Scanning.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    public class DlpEditableCategorySubsetsEditor<TCategory, TCategoryListSubset> : IDlpEditableCategorySubsetsEditor<TCategory>
        where TCategory : IDlpCategory
        where TCategoryListSubset : IItemsSubset<TCategory>
    {
        private readonly IConfigurationManager _configurationManager;
        private readonly ISubsetTypeManager _subsetTypeManager;
        private readonly IDlpCategoryDependenciesDeleter _categoryDependenciesDeleter;

        public DlpEditableCategorySubsetsEditor(IConfigurationManager configurationManager, ISubsetTypeManager subsetTypeManager, IDlpCategoryDependenciesDeleter categoryDependenciesDeleter)
        {
            _configurationManager = configurationManager;
            _subsetTypeManager = subsetTypeManager;
            _categoryDependenciesDeleter = categoryDependenciesDeleter;
        }

        public void AddCategory(TCategory category)
        {
            _configurationManager.Modify<TCategoryListSubset>(categories => categories.Items.Add(category));
        }

        public void UpdateCategory(TCategory updatedCategorySettings)
        {
            _configurationManager.Modify<TCategoryListSubset>(categoryListSubset =>
            {
                // Single throws if no category, or more than one, has this Id; the stored instance
                // is then passed to ApplyObjectProperties along with the new settings, and the
                // list entry itself is not replaced.
                TCategory categoryToUpdate = categoryListSubset.Items.Single(category => category.Id == updatedCategorySettings.Id);
                _subsetTypeManager.ApplyObjectProperties(updatedCategorySettings, categoryToUpdate);
            });
        }

        public void RemoveCategoryById(Guid categoryId)
        {
            // This runs before the Modify call, so if no category has this Id the dependencies
            // call has already run by the time Single throws.
            _categoryDependenciesDeleter.DeleteDependencies(categoryId);
            _configurationManager.Modify<TCategoryListSubset>(
                categoryListSubset => categoryListSubset.Items.Remove(categoryListSubset.Items.Single(category => category.Id == categoryId)));
        }
    }
}
