using System.ComponentModel;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// Поставщик сортированных элементов.
  /// </summary>
  /// <typeparam name="TItem">Тип элемента.</typeparam>
  public interface ISortedItemsProvider<TItem>
  {
    /// <summary>
    /// Поставщик сортированных данных.
    /// </summary>
    IItemsProvider<TItem> SortedItems { get; }

    /// <summary>
    /// Выполнить сортировку коллекции.
    /// </summary>
    /// <param name="sortMemberPath">
    /// Путь к члену класса <typeparamref name="TItem"/>, используемый как ключ сортировки.
    /// </param>
    /// <param name="sortDirection">Тип сортировки.</param>
    void Sort(string sortMemberPath, ListSortDirection sortDirection);
  }
}
