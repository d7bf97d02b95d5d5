using System.ServiceModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
  /// <summary>
  /// Интерфейс фасада для проверки сохранения DLP-инцидентов после восстановления.
  /// </summary>
  [ServiceContract]
  public interface IDlpIncidentsSaveAfterRestoreTestFacade
  {
    /// <summary>
    /// Запускает тест.
    /// </summary>
    /// <param name="sampleContent">Содержимое образца.</param>
    /// <param name="workspaceDirectory">Рабочая папка теста.</param>
    [OperationContract]
    void RunTest(byte[] sampleContent, string workspaceDirectory);
  }
}
