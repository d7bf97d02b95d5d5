using Enterprise.Configuration.Subsets.Dlp;
using System;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
    /// <summary>
    /// Asynchronous picker: the continuation receives the chosen ids and the all-selected flag once
    /// the user finishes choosing, rather than a value returned from this call.
    /// </summary>
    public interface IIncludedCategoriesPicker
    {
        /// <summary>
        /// Начинает диалог выбора списка категорий.
        /// </summary>
        /// <param name="entityProvidedContinuation">Будет вызвано после того, как будет выбран список категорий.</param>
        /// <param name="allCategories">Полный список возможных категорий.</param>
        /// <param name="initialIncludedCategories">Список категорий.</param>
        /// <param name="isAllCategoriesSelected">Флаг, говорящий о том, что выбраны все категории.</param>
        void PickCategories(Action<IEnumerable<Guid>, bool> entityProvidedContinuation, IEnumerable<IDlpCategory> allCategories, IEnumerable<Guid> initialIncludedCategories, bool isAllCategoriesSelected);
    }
}
