using System;
using Enterprise.Configuration;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel
{
  /// <summary>
  /// Интерфейс модели представления для готовых отчетов.
  /// </summary>
  public interface IReadyReportItemViewModel : IIdentifiable
  {
    /// <summary>
    /// Имя отчета.
    /// </summary>
    string ReportName { get; }

    /// <summary>
    /// Дата создания отчета.
    /// </summary>
    DateTime CreationDate { get; }

    /// <summary>
    /// Форматированная в строку <see cref="IReadyReportItemViewModel.CreationDate"/>.
    /// </summary>
    string FormattedCreationDate { get; }

    /// <summary>
    /// Период, события за который учитываются при создании отчета.
    /// </summary>
    DateTimePeriod ReportPeriod { get; }

    /// <summary>
    /// Форматированный в строку <see cref="IReadyReportItemViewModel.ReportPeriod"/>.
    /// </summary>
    string FormattedReportPeriod { get; }
  }
}
