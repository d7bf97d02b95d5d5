using System;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Предоставляет методы для управления категориями типовых объектов данных вне UI потока.
    /// </summary>
    public interface ISdfCategoryManagerClient
    {
        /// <summary>
        /// Добавить категорию.
        /// </summary>
        /// <param name="settings">Настройки создаваемой категории.</param>
        /// <param name="tracker">Возможность отслеживания операции.</param>
        void CreateCategory(DlpSdfCategoryImportSettings settings, IOperationTracker tracker);

        /// <summary>
        /// Обновить категорию.
        /// </summary>
        /// <param name="settings">Настройки категории.</param>
        /// <param name="tracker">Возможность отслеживания операции.</param>
        void UpdateCategory(DlpSdfCategoryImportSettings settings, IOperationTracker tracker);

        /// <summary>
        /// Удалить категорию.
        /// </summary>
        /// <param name="categoryId">Id категории.</param>
        void RemoveCategory(Guid categoryId);
    }
}
