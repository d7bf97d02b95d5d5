using System.ServiceModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
    /// <summary>
    /// Методы проверки операций с отпечатками.
    /// </summary>
    [ServiceContract]
    public interface IDlpFingerprintInvalidFilesTestFacade
    {
        /// <summary>
        /// Тестирует удаление всех категорий.
        /// </summary>
        /// <param name="pathToSamples">Путь к тестовым samples.</param>
        [OperationContract]
        void RunTest(string pathToSamples);
    }
}
