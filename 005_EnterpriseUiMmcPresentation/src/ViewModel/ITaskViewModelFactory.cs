using System;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
  /// <summary>
  /// Интерфейс фабрики моделей представлений для редактирования вьюшек, 
  /// работающих с настройками задач.
  /// </summary>
  /// <typeparam name="TTaskSettings">Тип, предсталяющий данные задачи.</typeparam>
  /// <typeparam name="TViewModel">Тип модели зедактирования задачи.</typeparam>
  public interface ITaskViewModelFactory<in TTaskSettings, out TViewModel>
  {
    /// <summary>
    /// Создать модель представления <typeparamref name="TViewModel"/> на основе 
    /// <paramref name="taskSettings"/>.
    /// </summary>
    /// <param name="isTaskNameUnique">Уникально ли имя задачи.</param>
    /// <param name="taskSettings">Настройки задачи.</param>
    /// <returns>Модель представления <paramref name="taskSettings"/>.</returns>
    TViewModel CreateViewModel(Predicate<string> isTaskNameUnique, TTaskSettings taskSettings);
  }
}
