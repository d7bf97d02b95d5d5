using System.ServiceModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
  /// <summary>
  /// Интерфейс фасада для проверки обнаружения категорий по шаблонам.
  /// </summary>
  [ServiceContract]
  public interface IDlpTemplateFingerprintingCategoryDetectTestFacade
  {
    /// <summary>
    /// Запускает тест.
    /// </summary>
    /// <param name="pathToSamples">Путь к образцам.</param>
    [OperationContract]
    void RunTest(string pathToSamples);

    /// <summary>
    /// Запускает тест процента совпадения.
    /// </summary>
    /// <param name="pathToSamples">Путь к образцам.</param>
    [OperationContract]
    void RunMatchingPercentTest(string pathToSamples);

    /// <summary>
    /// Запускает тест добавления и удаления файлов.
    /// </summary>
    /// <param name="pathToSamples">Путь к образцам.</param>
    [OperationContract]
    void RunAddRemoveFilesTest(string pathToSamples);

    /// <summary>
    /// Создает одиночный инцидент.
    /// </summary>
    /// <param name="samplePath">Путь к образцу.</param>
    /// <param name="fingerprintDocumentsPaths">Пути к эталонным документам.</param>
    [OperationContract]
    void CreateSingleIncident(string samplePath, string[] fingerprintDocumentsPaths);
  }
}
