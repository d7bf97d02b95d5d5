using System.Collections.Generic;
using System.IO;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  /// <summary>
  /// Абстракция для читателя потоков данных.
  /// </summary>
  public interface IStreamStorageReader
  {
    /// <summary>
    /// Получить все потоки из хранилища.
    /// </summary>
    /// <returns>Все потоки из хранилища.</returns>
    IEnumerable<Stream> GetStreams();
  }
}
