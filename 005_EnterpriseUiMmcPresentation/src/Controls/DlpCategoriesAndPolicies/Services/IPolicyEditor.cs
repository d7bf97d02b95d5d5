using Enterprise.Configuration.Subsets.Dlp;
using System;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Предоставляет операции по редактированию конкретной политики.
    /// </summary>
    /// <typeparam name="TPolicy">Тип политики.</typeparam>
    public interface IPolicyEditor<TPolicy>
    {
        /// <summary>
        /// Редактировать политику.
        /// </summary>
        /// <param name="getPolicy">Функция получения редактируемой политики.</param>
        /// <param name="savePolicy">Операция сохранения политики.</param>
        void EditPolicy(Func<TPolicy> getPolicy, Action savePolicy);
    }

    /// <summary>
    /// Предоставляет операции по редактированию политик.
    /// </summary>
    public interface IPolicySettingsManager
    {
        /// <summary>
        /// Показывает на UI диалог удаления политики.
        /// </summary>
        /// <param name="policyId">Удаляемая политика.</param>
        void AskToRemovePolicy(Guid policyId);

        /// <summary>
        /// Показывает в UI диалог добавления новой политики в указанную категорию.
        /// </summary>
        /// <param name="parentCategory">Категория, в которую добавляется политика.</param>
        void AskToAddPolicy(IDlpCategory parentCategory);

        /// <summary>
        /// Показывает в UI диалог редактирования указанной политики.
        /// </summary>
        /// <param name="policyId">Редактируемая политика.</param>
        void AskToEditPolicy(Guid policyId);
    }
}
