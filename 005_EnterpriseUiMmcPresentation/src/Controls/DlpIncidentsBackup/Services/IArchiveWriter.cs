using System.IO;
using Enterprise.Common.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  /// <summary>
  /// Предоставляет доступ для записи в архив.
  /// </summary>
  public interface IArchiveWriter<in TIncident> where TIncident : DlpIncidentBase
  {
    /// <summary>
    /// Записывает информацию об инциденте и файл с данными к нему.
    /// </summary>
    /// <param name="incident">инцидент для записи.</param>
    /// <param name="incidentData">файл с данными к инциденту.</param>
    void Write(TIncident incident, Stream incidentData);
  }
}
