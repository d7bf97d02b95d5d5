using System;
using Enterprise.Backup.MetadataStore.MetadataFiltering;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  /// <summary>
  /// Archives DLP incidents and reports progress and completion through its events.
  /// </summary>
  public interface IIncidentsArchiver
  {
    /// <summary>
    /// Archives the incidents selected by filteringExpression, using the given backup context.
    /// </summary>
    void Archive(DlpIncidentsBackupContext context, MetadataFilteringExpression filteringExpression);

    /// <summary>
    /// Событие, которое происходит, когда достигнут определенные процент
    /// выполнения от общего объема выполняемой работы.
    /// </summary>
    event Action<IncidentsBackupStatistics> Progress;

    /// <summary>
    /// Событие возникает, когда операция архивации завершена.
    /// </summary>
    event Action<IncidentsBackupStatistics> OperationCompleted;
  }
}
