using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Предоставляет метод обновления список категорий новыми значениями.
    /// </summary>
    public interface IDlpCategoryViewModelListUpdater
    {
        /// <summary>
        /// Обновляет список категорий.
        /// </summary>
        /// <param name="targetCategories">Обновляемый список.</param>
        /// <param name="sourceCategories">Новый список.</param>
        void UpdateCategories(ICollection<DlpCategoryItemViewModelBase> targetCategories, ICollection<DlpCategoryItemViewModelBase> sourceCategories);
    }
}
