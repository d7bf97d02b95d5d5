using System.IO;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  /// <summary>
  /// Представляет абстракцию для работы с хранилищами, содержащими потоки данных.
  /// Предоставляет единый интерфейс для потоков разных типов.
  /// </summary>
  public interface IStreamStorage
  {
    /// <summary>
    /// Создает reader для чтения данных из хранилища <paramref name="storage" />.
    /// </summary>
    /// <param name="storage">хранилище с данными.</param>
    /// <returns>
    /// Все потоки в хранилище <paramref name="storage" />.
    /// </returns>
    IStreamStorageReader CreateStreamStorageReader(Stream storage);

    /// <summary>
    /// Создает writer для записи данных в хранилище <paramref name="storage" />.
    /// </summary>
    /// <param name="storage">хранилище, в которую необходимо записать данные.</param>
    /// <returns>writer для записи данных в хранилище <paramref name="storage" />.</returns>
    IStreamStorageWriter CreateStreamStorageWriter(Stream storage);
  }
}
