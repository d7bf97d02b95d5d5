using System;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Предотсавляет методы получения сообщения подтверждения удаления категорий.
    /// </summary>
    public interface IRemoveCategoryConfirmationMessageProvider
    {
        /// <summary>
        /// Получает сообщение подтверждения удаления категории.
        /// </summary>
        /// <param name="categoryId">Id категории.</param>
        /// <returns>Сообщение подтвреждения удаления категории.</returns>
        string GetConfirmationMessage(Guid categoryId);
    }
}
