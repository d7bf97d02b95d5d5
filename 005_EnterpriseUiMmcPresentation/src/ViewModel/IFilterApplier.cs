using System;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// Объект, способный выполнить фильтрацию коллекции.
  /// </summary>
  public interface IFilterApplier<TItem>
  {
    /// <summary>
    /// Применить фильтр к твоим коллекциям.
    /// </summary>
    /// <param name="filter">Метод, реализующий выполнение фильтрации.</param>
    void ApplyFilter(Predicate<TItem> filter);
  }
}
