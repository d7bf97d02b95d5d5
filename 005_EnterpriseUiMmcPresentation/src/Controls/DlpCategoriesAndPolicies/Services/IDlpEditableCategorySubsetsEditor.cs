using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using System;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Предоставляет операции с коллекциями категорий.
    /// </summary>
    /// <typeparam name="TCategory">Тип категорий в коллекции.</typeparam>
    public interface IDlpEditableCategorySubsetsEditor<TCategory>
        where TCategory : IDlpCategory
    {
        /// <summary>
        /// Добавить указанную категорию в базу данных.
        /// </summary>
        /// <param name="category">Категория для добавления.</param>
        void AddCategory(TCategory category);

        /// <summary>
        /// Обновить указанную категорию в базе данных.
        /// </summary>
        /// <param name="updatedCategorySettings">Обновленная категория.</param>
        void UpdateCategory(TCategory updatedCategorySettings);

        /// <summary>
        /// Удалить категорию из базы данных по id.
        /// </summary>
        /// <param name="categoryId">Категория для удаления.</param>
        void RemoveCategoryById(Guid categoryId);
    }
}
