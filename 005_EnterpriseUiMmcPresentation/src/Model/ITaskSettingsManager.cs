using System;
using System.Collections.Generic;

namespace Enterprise.Ui.Mmc.Presentation.Model
{
  /// <summary>
  /// Интерфейс объекта, отвечающего за работу с задачами.
  /// </summary>
  public interface ITaskSettingsManager
  {
    /// <summary>
    /// Редактировать задачу с идентификатором <paramref name="taskId" />.
    /// </summary>
    /// <param name="taskId">Идентификатор редактируемой задачи.</param>
    void AskToEditTask(string taskId);

    /// <summary>
    /// Создать копию задачи <paramref name="taskId" />.
    /// </summary>
    /// <param name="taskId">Идентификатор копируемой задачи.</param>
    void AskToCopyTask(string taskId);

    /// <summary>
    /// Добавить новую задачу.
    /// </summary>
    void AskToAddNewTask();

    /// <summary>
    /// Удалить задачи с идентификаторами <paramref name="taskIds" />.
    /// </summary>
    /// <param name="taskIds">Идентификаторы задач.</param>
    void AskToRemoveTasks(IEnumerable<string> taskIds);

    /// <summary>
    /// Событие происходит после успешной записи настроек на сервер.
    /// </summary>
    event Action SettingsUpdated;
  }

  /// <summary>
  /// Интерфейс объекта, отвечающего за работу с задачами <typeparamref name="TSubset" />.
  /// </summary>
  public interface ITaskSettingsManager<TSubset> : ITaskSettingsManager
  {
    /// <summary>
    /// Подраздел конфигурации, в котором находятся задачи <typeparamref name="TSubset" /> .
    /// </summary>
    TSubset TasksSettings { get; set; }
  }
}
