using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Фабрика view model для категорий.
    /// </summary>
    /// <typeparam name="TPolicy">Thp типы политик в категории.</typeparam>
    public interface IDlpCategoryItemViewModelFactory<TPolicy>
        where TPolicy : IDlpPolicy
    {
        /// <summary>
        /// Создает view model для категории ключевиков.
        /// </summary>
        /// <param name="category">Категория.</param>
        /// <param name="categoryPolicies">Политики категории.</param>
        /// <returns>Созданный ViewModel.</returns>
        DlpKeywordsCategoryItemViewModel CreateKeywordsCategoryViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies);

        /// <summary>
        /// Создает view model для категории типовых объектов данных.
        /// </summary>
        /// <param name="category">Категория.</param>
        /// <param name="categoryPolicies">Политики категории.</param>
        /// <returns>Созданный ViewModel.</returns>
        DlpSdfCategoryItemViewModel CreateSdfCategoryViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies);

        /// <summary>
        /// Создает view model для категории-вендора.
        /// </summary>
        /// <param name="category">Категория.</param>
        /// <param name="categoryPolicies">Политики категории.</param>
        /// <param name="helpTopic">Топик помощи для категории.</param>
        /// <returns>Созданный ViewModel.</returns>
        DlpVendorCategoryItemViewModel CreateVendorCategoryViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies, string helpTopic);

        /// <summary>
        /// Создает view model для категории отпечатков цитат.
        /// </summary>
        /// <param name="category">Категория.</param>
        /// <param name="categoryPolicies">Политики категории.</param>
        /// <returns>Созданный ViewModel.</returns>
        DlpCategoryItemViewModelBase CreateQuoteFingerprintingCategoryViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies);

        /// <summary>
        /// Создает view model для категории отпечатков шаблонов документов.
        /// </summary>
        /// <param name="category">Категория.</param>
        /// <param name="categoryPolicies">Политики категории.</param>
        /// <returns>Созданный ViewModel.</returns>
        DlpCategoryItemViewModelBase CreateTemplateFingerprintingCategoryViewModel(IDlpCategory category, IEnumerable<TPolicy> categoryPolicies);
    }
}
