/*
 * Brings a target list of category view models into line with a source list, matching entries by
 * category Id, and then does the same for each category's policy list, matching by PolicyId. Both
 * levels follow the same three steps in order: drop target items whose key is absent from the
 * source, append source items whose key is new, then copy data from each source item into its
 * matching target. The target collections are changed in place, and the source ones are only read.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Enterprise.Common.Collections;
    using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;

    public sealed class DlpCategoryViewModelListUpdater : IDlpCategoryViewModelListUpdater
    {
        #region Implementation of IDlpCategoryViewModelListUpdater

        /// <summary>
        /// Обновляет список <see cref="DlpCategoryItemViewModel"/>
        /// по другому <see cref="ICollection{T}"/> из <see cref="DlpCategoryItemViewModel"/>.
        /// </summary>
        public void UpdateCategories(
            ICollection<DlpCategoryItemViewModelBase> targetCategories,
            ICollection<DlpCategoryItemViewModelBase> sourceCategories)
        {
            // 1. Удаляем все отсутствующие категории
            targetCategories
                .Where(targetCategory => sourceCategories.All(sourceViewModel => sourceViewModel.Category.Id != targetCategory.Category.Id))
                .ToArray()
                .ForEach(targetCategory => targetCategories.Remove(targetCategory));

            // 2. Добавляем все новые категории
            sourceCategories
                .Where(sourceViewModel => targetCategories.All(targetViewModel => targetViewModel.Category.Id != sourceViewModel.Category.Id))
                .ForEach(targetCategories.Add);

            // 3. Обновляем модели
            sourceCategories.ForEach(
                sourceViewModel =>
                    {
                        // Single throws if no target or several targets share this Id. After steps
                        // 1 and 2 every source Id is present, so it fails only if the target
                        // already held duplicate Ids. Example: with target Ids {1, 2} and source
                        // Ids {2, 3}, step 1 removes 1, step 2 appends source item 3, and this
                        // loop updates 2 and then 3, where 3 is the source instance itself.
                        DlpCategoryItemViewModelBase targetViewModel = targetCategories.Single(viewModel => viewModel.Category.Id == sourceViewModel.Category.Id);
                        UpdateCategory(targetViewModel, sourceViewModel);
                    });
        }

        /// <summary>
        /// Copies the category's own properties through UpdateProperties, then reconciles its
        /// policy list with the same remove, add and update sequence.
        /// </summary>
        private static void UpdateCategory(DlpCategoryItemViewModelBase targetViewModel, DlpCategoryItemViewModelBase sourceViewModel)
        {
            targetViewModel.UpdateProperties(sourceViewModel);

            UpdatePolicies(targetViewModel.DlpPolicies, sourceViewModel.DlpPolicies);
        }

        private static void UpdatePolicies(ICollection<DlpPolicyItemViewModel> targetPolicies, ICollection<DlpPolicyItemViewModel> sourcePolicies)
        {
            // 1. Удаляем все отсутствующие политики
            targetPolicies
                .Where(targetPolicy => sourcePolicies.All(sourcePolicy => sourcePolicy.PolicyId != targetPolicy.PolicyId))
                .ToArray()
                .ForEach(targetPolicy => targetPolicies.Remove(targetPolicy));

            // 2. Добавляем все новые политики
            sourcePolicies
                .Where(sourcePolicy => targetPolicies.All(targetPolicy => targetPolicy.PolicyId != sourcePolicy.PolicyId))
                .ForEach(targetPolicies.Add);

            // 3. Обновляем модели
            sourcePolicies.ForEach(sourcePolicy =>
                {
                    // Step 2 filters lazily while it adds, so a later source policy sees the
                    // policies added before it, and a repeated PolicyId is appended only once.
                    DlpPolicyItemViewModel targetPolicy = targetPolicies.Single(viewModel => viewModel.PolicyId == sourcePolicy.PolicyId);
                    UpdatePolicyAsNeeded(targetPolicy, sourcePolicy);
                });
        }

        /// <summary>
        /// Assigns all seven properties without comparing them to the current values first.
        /// </summary>
        private static void UpdatePolicyAsNeeded(DlpPolicyItemViewModel targetPolicy, DlpPolicyItemViewModel sourcePolicy)
        {
            targetPolicy.PolicyName = sourcePolicy.PolicyName;
            targetPolicy.PolicyCaption = sourcePolicy.PolicyCaption;
            targetPolicy.PolicyAction = sourcePolicy.PolicyAction;
            targetPolicy.PolicySeverity = sourcePolicy.PolicySeverity;
            targetPolicy.NotificationReceivers = sourcePolicy.NotificationReceivers;
            targetPolicy.PolicyPreviewViewModel = sourcePolicy.PolicyPreviewViewModel;
            targetPolicy.PolicyWorkingType = sourcePolicy.PolicyWorkingType;
        }

        #endregion
    }
}
