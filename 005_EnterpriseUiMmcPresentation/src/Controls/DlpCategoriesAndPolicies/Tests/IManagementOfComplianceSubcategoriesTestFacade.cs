using System.ServiceModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Tests
{
    /// <summary>
    /// Предоставляет методы тестирования возможностей управления категориями, применяемыми в DLP политике.
    /// </summary>
    [ServiceContract]
    public interface IManagementOfComplianceSubcategoriesTestFacade
    {
        /// <summary>
        /// Тестирует режим выбора категорий с параметром "все категории выбраны".
        /// </summary>
        [OperationContract]
        void TestChangeStatusOfSubcategoriesThroughUI();
    }
}
