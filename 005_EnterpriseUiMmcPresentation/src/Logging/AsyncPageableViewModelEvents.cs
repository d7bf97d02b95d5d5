using Enterprise.Common.Logging;

namespace Enterprise.Ui.Mmc.Presentation.Logging
{
  /// <summary>
  /// События асинк. ViewModel.
  /// </summary>
  public enum AsyncPageableViewModelEvents
  {
    /// <summary>
    /// Данные обновлены.
    /// </summary>
    [EventSeverity(EventSeverity.Information)]
    ViewModelRefreshed
  }
}
