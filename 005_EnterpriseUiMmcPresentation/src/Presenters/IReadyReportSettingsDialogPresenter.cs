using System;
using Enterprise.Statistics;

namespace Enterprise.Ui.Mmc.Presentation.Presenters
{
  /// <summary>
  /// Презентер диалога настройки отчета.
  /// </summary>
  public interface IReadyReportSettingsDialogPresenter<TViewModel>
  {
    /// <summary>
    /// Показывает отчет.
    /// </summary>
    void ShowReport(Func<TViewModel, Report> generateReport);    
  }
}
