using System;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Предоставляет методы для управления категориями типовых объектов данных из UI потока.
    /// </summary>
    public interface IUiSdfCategoryImportPerformer
    {
        /// <summary>
        /// Создает новую категорию по настройкам.
        /// </summary>
        /// <param name="newCategoryId">Idновой категории.</param>
        /// <param name="onImportSucceeded">Операция, после успешного созданий категории.</param>
        void CreateCategory(Guid newCategoryId, Func<Action> onImportSucceeded);
        
        /// <summary>
        /// Обновляет категорию согласно настройкам.
        /// </summary>
        /// <param name="settingsToEdit">Новые настройки категории.</param>
        /// <param name="onUpdateSucceeded">Операция, после успешного обновления категории.</param>
        void UpdateCategory(DlpSdfCategoryImportSettings settingsToEdit, Func<Action> onUpdateSucceeded);
    }
}
