using Enterprise.Ui.Mmc.FileStorage;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// Интерфейс модели представления на основе <see cref="IStorageItemModel"/>.
  /// </summary>
  public interface IStorageItemModelBasedViewModel
  {
    /// <summary>
    /// Модель элемента.
    /// </summary>
    IStorageItemModel Model { get; }
  }
}
