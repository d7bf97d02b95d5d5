using System;
using Enterprise.Common.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// ViewModel постраничного списка DLP-инцидентов.
  /// </summary>
  public interface IDlpIncidentsPageableViewModel<TItem> : IPageableViewModel<TItem>
  {
    /// <summary>
    /// Количество инцидентов изменилось.
    /// </summary>
    event Action<DlpIncidentCounts> IncidentCountsChanged;
  }
}
