using System;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Предоставляет методы для отображения деталей политик.
    /// </summary>
    public interface IPolicyPresenter
    {
        /// <summary>
        /// Отображает детали политики с заданным Id.
        /// </summary>
        /// <param name="id">Id политики.</param>
        void OpenPolicyById(Guid id);
    }
}
