using System.IO;
using Enterprise.Common.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  /// <summary>
  /// Хранилище архива инцидентов.
  /// </summary>
  public interface IArchiveStorage<TIncident> where TIncident : DlpIncidentBase
  {
    /// <summary>
    /// Создать <see cref="IArchiveReader{TIncident}"/> для доступа к архиву инцидентов.
    /// </summary>
    /// <param name="storage">хранилище с архивом.</param>
    /// <returns><see cref="IArchiveReader{TIncident}"/> для доступа к архиву инцидентов</returns>
    IArchiveReader<TIncident> CreateReader(Stream storage);

    /// <summary>
    /// Создать <see cref="IArchiveWriter{TIncident}"/> для записи инцидентов в архив.
    /// </summary>
    /// <param name="storage">хранилище, в котором необходимо создать архив.</param>
    /// <returns><see cref="IArchiveWriter{TIncident}"/> для записи инцидентов в архив.</returns>
    IArchiveWriter<TIncident> CreateWriter(Stream storage);
  }
}
