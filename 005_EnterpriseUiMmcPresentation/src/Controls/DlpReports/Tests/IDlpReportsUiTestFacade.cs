using System;
using System.ServiceModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Tests
{
  /// <summary>
  /// Предоставляет метод для добавления тестового отчета.
  /// </summary>
  [ServiceContract]
  public interface IDlpReportsUiTestFacade
  {
    /// <summary>
    /// Добавляет тестовый DLP инциденты детальный отчет.
    /// </summary>
    /// <param name="reportPeriodInMinutes">Период в минутах, с начала которого требуется сформировать отчет.</param>
    [OperationContract]
    void CreateDlpIncidentsDetailedReport(int reportPeriodInMinutes);

    /// <summary>
    /// Создать задачу на формирование отчета DLP инциденты детальный.
    /// </summary>
    /// <param name="reportTaskName">Название задачи.</param>
    /// <param name="taskStartTime">Дата и время запуска задачи.</param>
    [OperationContract]
    void CreateDlpIncidentsDetailedReportGenerationTask(string reportTaskName, DateTime taskStartTime);

    /// <summary>
    /// Создать задачу на формирование отчета DLP статистика по пользователям.
    /// </summary>
    /// <param name="reportTaskName">Название задачи.</param>
    /// <param name="taskStartTime">Дата и время запуска задачи.</param>
    [OperationContract]
    void CreateDlpUserStatisticsReportGenerationTask(string reportTaskName, DateTime taskStartTime);

    /// <summary>
    /// Создать задачу на формирование отчета DLP KPI.
    /// </summary>
    /// <param name="reportTaskName">Название задачи.</param>
    /// <param name="taskStartTime">Дата и время запуска задачи.</param>
    [OperationContract]
    void CreateDlpKpiReportGenerationTask(string reportTaskName, DateTime taskStartTime);

    /// <summary>
    /// Создать задачу на формирование отчета DLP статистика по политикам.
    /// </summary>
    /// <param name="reportTaskName">Название задачи.</param>
    /// <param name="taskStartTime">Дата и время запуска задачи.</param>
    [OperationContract]
    void CreateDlpPoliciesStatisticsReportGenerationTask(string reportTaskName, DateTime taskStartTime);

    /// <summary>
    /// Ожидать когда сформируется отчет.
    /// </summary>
    [OperationContract]
    void AwaitDlpReportGenerated();

    /// <summary>
    /// Проверить период сформированного отчета.
    /// </summary>
    /// <param name="reportTaskName">Название задачи, по которой формировался отчет.</param>
    /// <param name="taskStartTime">Дата и время запуска отчета, для которого необходимо проверить период.</param>
    [OperationContract]
    void CheckGeneratedReportPeriod(string reportTaskName, DateTime taskStartTime);

    /// <summary>
    /// Удаление отчета, сформированного по заданию (в списке готовых отчетов).
    /// </summary>
    /// <param name="reportId">Идентификатор отчета.</param>
    [OperationContract]
    void RemoveReport(string reportId);

    /// <summary>
    /// Метод для сохранения отчета на диск.
    /// </summary>
    /// <param name="reportId">Идентификатор отчета.</param>
    /// <param name="targetPath">Целевой путь для сохранения отчета.</param>
    [OperationContract]
    void SaveToDisk(string reportId, string targetPath);

    /// <summary>
    /// Возвращает все DLP отчеты.
    /// </summary>
    /// <returns>Массив DLP отчетов.</returns>
    [OperationContract]
    DlpReportData[] GetAllDlpReports();
  }
}
