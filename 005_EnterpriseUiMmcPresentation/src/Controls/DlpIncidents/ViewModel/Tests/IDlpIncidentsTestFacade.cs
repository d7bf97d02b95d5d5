using System;
using System.ServiceModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
  /// <summary>
  /// Интерфейс фасада для работы с DLP-инцидентами.
  /// </summary>
  [ServiceContract]
  public interface IDlpIncidentsTestFacade
  {
    /// <summary>
    /// Сохраняет инцидент на диск.
    /// </summary>
    /// <param name="incidentGuid">Идентификатор инцидента.</param>
    /// <param name="targetPath">Целевой путь для сохранения.</param>
    [OperationContract]
    void SaveToDisk(Guid incidentGuid, string targetPath);

    /// <summary>
    /// Закрывает все инциденты.
    /// </summary>
    [OperationContract]
    void CloseAllIncidents();

    /// <summary>
    /// Показывает подробности инцидента.
    /// </summary>
    /// <param name="incidentGuid">Идентификатор инцидента.</param>
    [OperationContract(IsOneWay = true)]
    void ShowIncidentDetails(Guid incidentGuid);
  }
}
