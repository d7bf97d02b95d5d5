using System.ServiceModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
  /// <summary>
  /// Интерфейс фасада для проверки обнаружения категорий по цитатам.
  /// </summary>
  [ServiceContract]
  public interface IDlpQuoteFingerprintingCategoryDetectTestFacade
  {
    /// <summary>
    /// Запускает тест.
    /// </summary>
    /// <param name="pathToSamples">Путь к образцам.</param>
    [OperationContract]
    void RunTest(string pathToSamples);

    /// <summary>
    /// Запускает тест порога срабатывания.
    /// </summary>
    /// <param name="pathToSamples">Путь к образцам.</param>
    [OperationContract]
    void RunThresholdTest(string pathToSamples);

    /// <summary>
    /// Запускает тест добавления и удаления файлов.
    /// </summary>
    /// <param name="pathToSamples">Путь к образцам.</param>
    [OperationContract]
    void RunAddRemoveFilesTest(string pathToSamples);

    /// <summary>
    /// Создает одиночный инцидент.
    /// </summary>
    /// <param name="fingerprintDocumentPath">Путь к эталонному документу.</param>
    /// <param name="samplePath">Путь к образцу.</param>
    [OperationContract]
    void CreateSingleIncident(string fingerprintDocumentPath, string samplePath);
  }
}
