using Enterprise.Configuration.Subsets.Dlp;
using System;
using System.Collections.Generic;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Contravariant, so a client accepting base fingerprint import settings can stand in for one
    /// requiring a derived settings type. Create and update both parse files and report a result
    /// per file; the tracker lets long imports report progress and be stopped. Removal takes only
    /// the category id and reports nothing.
    /// </summary>
    public interface IFingerprintCategoryManagerClient<in TFingerprintCategorySettings>
        where TFingerprintCategorySettings : DlpFingerprintCategoryImportSettings
    {
        /// <summary>
        /// Создать категорию.
        /// </summary>
        /// <param name="settings">Настройки разбора файлов.</param>
        /// <param name="tracker">Возможность отслеживать операцию.</param>
        /// <returns>Результаты разбора файлов.</returns>
        IEnumerable<DlpFingerprintCategoryFileOperationResult> CreateCategory(TFingerprintCategorySettings settings, IOperationTracker tracker);
        
        /// <summary>
        /// Обновить категорию.
        /// </summary>
        /// <param name="settings">Настройки разбора файлов.</param>
        /// <param name="tracker">Возможность отслеживать операцию.</param>
        /// <returns>Результаты разбора файлов.</returns>
        IEnumerable<DlpFingerprintCategoryFileOperationResult> UpdateCategory(TFingerprintCategorySettings settings, IOperationTracker tracker);

        /// <summary>
        /// Удалить категорию.
        /// </summary>
        /// <param name="categoryId">Id категории.</param>
        void RemoveCategory(Guid categoryId);
    }
}
