using System;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// Поставщик элементов.
  /// </summary>
  public interface IItemsProvider<T>
  {
    /// <summary>
    /// Событие, происходящее при изменении границ коллекции.
    /// Следует пересчитать <see cref="Count"/> и избежать выхода за границы при вызове  <see cref="Take"/>.
    /// </summary>
    event Action Changed;

    /// <summary>
    /// Количество элементов в коллекции.
    /// </summary>
    int Count { get; }

    /// <summary>
    /// Получить количество элементов <paramref name="pageSize"/> с границы страницы, определённой
    /// <paramref name="zeroBasedPageNumber"/> и <paramref name="pagesCount"/>.
    /// </summary>
    /// <param name="zeroBasedPageNumber">Индекс первого элемента страницы (с нуля).</param>
    /// <param name="pageSize">Количество элементов в странице.</param>
    /// <param name="pagesCount">Количество страниц.</param>
    /// <returns>Элементы с запрашиваемой страницы коллекции.</returns>
    IEnumerable<T> Take(int zeroBasedPageNumber, int pageSize, int pagesCount);
  }
}
