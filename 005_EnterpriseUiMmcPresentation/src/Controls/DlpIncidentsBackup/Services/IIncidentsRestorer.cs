using System;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  /// <summary>
  /// Предоставляет метод для восстановления инцидентов из архива.
  /// </summary>
  public interface IIncidentsRestorer
  {
    /// <summary>
    /// восстановить инциденты из архива.
    /// </summary>
    /// <param name="context">контекст восстановления.</param>
    void Restore(DlpIncidentsRestoreContext context);

    /// <summary>
    /// Событие, которое происходит, когда достигнут определенные процент
    /// выполнения от общего объема выполняемой работы.
    /// </summary>
    event Action<IncidentsRestoringStatistics> Progress;

    /// <summary>
    /// Событие возникает, когда операция восстановления завершена.
    /// </summary>
    event Action<IncidentsRestoringStatistics> OperationCompleted;
  }
}
