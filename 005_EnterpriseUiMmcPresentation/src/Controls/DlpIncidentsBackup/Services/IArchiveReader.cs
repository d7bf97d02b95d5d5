using System;
using System.Collections.Generic;
using Enterprise.Common.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  /// <summary>
  /// Предоставляет доступ к архиву инцидентов.
  /// </summary>
  public interface IArchiveReader<TIncident> where TIncident : DlpIncidentBase
  {
    /// <summary>
    /// Получить из архива все инциденты за определенный период времени.
    /// </summary>
    /// <param name="from">Начало периода времени.</param>
    /// <param name="to">Конец периода времени.</param>
    /// <returns>Найденные записи.</returns>
    IEnumerable<IncidentRecord<TIncident>> ReadAll(DateTime from, DateTime to);
  }
}
