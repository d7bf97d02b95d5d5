using Enterprise.Ui.Mmc.FileStorage;

namespace Enterprise.Ui.Mmc.Presentation.FileStorage
{
  /// <summary>
  /// Обработчик для сохранения объектов контентной фильтрации.
  /// </summary>
  public interface IStorageFileSaver
  {
    /// <summary>
    /// Обработка команды <see cref="IStorageItemModel.SaveCommand"/>.
    /// </summary>
    /// <param name="itemsForSaving">Сохраняемые элементы.</param>
    void ProcessSaveCommand(IStorageItemModel[] itemsForSaving);

    /// <summary>
    /// Обработка команды <see cref="IStorageItemModel.SaveCommand"/>.
    /// </summary>
    /// <param name="itemsForSaving">Сохраняемые элементы.</param>
    /// <param name="folderPath">Путь к папке сохранения.</param>
    void ProcessSaveCommand(IStorageItemModel[] itemsForSaving, string folderPath);
  }
}
