using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using System;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Предоставляет методы для тестирования применимости политик из DLP к пользователю.
    /// </summary>
    /// <typeparam name="TPolicy">Тип политики.</typeparam>
    public interface IUiPolicyApplicabilityTester<TPolicy> where TPolicy : IDlpPolicy
    {
        /// <summary>
        /// Тестирует применимость заданных политик к пользователю с заданным uid.
        /// </summary>
        /// <param name="policies">Тестируемые политики.</param>
        /// <param name="userObjectGuid">Обхект-пользователь.</param>
        /// <returns>Результаты тестирования политик к пользователю.</returns>
        IEnumerable<UiPolicyApplicabilityTesterResult<TPolicy>> TestPoliciesApplicability(IEnumerable<TPolicy> policies, Guid userObjectGuid);
    }
}
