using System.Collections.Generic;
using System.ComponentModel;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// ViewModel постранично выводимой коллекции.
  /// </summary>
  /// <typeparam name="TItem">Тип возвращаемого элемента.</typeparam>
  public interface IPageableViewModel<TItem> : IPageableViewModel
  {
    /// <summary>
    /// Коллекция элементов <typeparamref name="TItem"/> для текущей страницы.
    /// </summary>
    IEnumerable<TItem> VisibleItemsCollection { get; }
  }

  /// <summary>
  /// ViewModel постранично выводимой коллекции.
  /// </summary>
  public interface IPageableViewModel
  {
    /// <summary>
    /// Панель навигации по страницам.
    /// </summary>
    PageNavigatorViewModel PageNavigator { get; }

    /// <summary>
    /// Untyped observable view of the current page's items, for binding where the item type is
    /// unknown. The generic interface exposes the same page as a typed VisibleItemsCollection.
    /// </summary>
    IObservableEnumerable VisibleItems { get; }

    /// <summary>
    /// Выполнить сортировку коллекции.
    /// </summary>
    void Sort(string sortMemberPath, ListSortDirection sortDirection);

    /// <summary>
    /// Перезагрузить текущую страницу.
    /// </summary>
    void ReloadPage();
  }
}
