using System;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Предоставляет методы импорта отпечатков из документов.
    /// </summary>
    public interface IUiFingerprintImportPerformer<in TFingerprintCategoryImportSettings>
        where TFingerprintCategoryImportSettings : DlpFingerprintCategoryImportSettings
    {
        /// <summary>
        /// Обновляет категорию из документов.
        /// </summary>
        /// <param name="settingsToEdit">Настройки существующей категории.</param>
        /// <param name="onUpdateSucceeded">Операция, после успешного обновления категории.</param>
        void UpdateCategory(TFingerprintCategoryImportSettings settingsToEdit, Func<IEnumerable<DlpFingerprintCategoryFileOperationResult>, Action> onUpdateSucceeded);

        /// <summary>
        /// Создает новую категорию из документов.
        /// </summary>
        /// <param name="newCategoryId">Idновой категории.</param>
        /// <param name="onImportSucceeded">Операция, после успешного создания категории.</param>
        void CreateCategory(Guid newCategoryId, Func<IEnumerable<DlpFingerprintCategoryFileOperationResult>, Action> onImportSucceeded);
    }
}
