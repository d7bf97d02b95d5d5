namespace Enterprise.Ui.Mmc.Presentation.Model
{
  /// <summary>
  /// Интерфейс инициализации настроек задачи.
  /// </summary>
  /// <typeparam name="TTaskSettings">Тип задачи.</typeparam>
  public interface ITaskSettingsInitializer<in TTaskSettings>
  {
    /// <summary>
    /// Инициализация новой задачи.
    /// </summary>
    /// <param name="blankSettings">Новые настройки задачи.</param>
    void InitializeNewTaskSettings(TTaskSettings blankSettings);

    /// <summary>
    /// Копирование задачи.
    /// </summary>
    /// <param name="taskSettingsCopy">Задача, копирование которой необходимо выполнить.</param>
    void InitializeCopyTaskSettings(TTaskSettings taskSettingsCopy);
  }
}
