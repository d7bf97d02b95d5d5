using System.IO;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  /// <summary>
  /// Абстракция для записи потоков данных.
  /// </summary>
  public interface IStreamStorageWriter
  {
    /// <summary>
    /// Записывает поток <paramref name="stream" />
    /// данных в хранилище.
    /// </summary>
    /// <param name="stream">Записываемый поток.</param>
    void WriteStream(Stream stream);
  }
}
