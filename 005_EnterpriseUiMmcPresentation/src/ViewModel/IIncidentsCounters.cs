namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// Интерфейс для расчета счетчиков по инцидентам.
  /// </summary>
  public interface IIncidentsCounters
  {
    /// <summary>
    /// Количество всех инцидентов.
    /// </summary>
    uint TotalIncidentsCount { get; }

    /// <summary>
    /// Количество открытых инцидентов.
    /// </summary>
    uint OpenedIncidentsCount { get; }

    /// <summary>
    /// Максимальный Id инцидента.
    /// </summary>
    uint MaxIncidentId { get; }
  }
}
