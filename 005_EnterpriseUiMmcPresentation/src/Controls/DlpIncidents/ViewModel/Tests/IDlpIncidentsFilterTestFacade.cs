using System;
using System.ServiceModel;
using Enterprise.Common.Dlp;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel.Tests
{
  /// <summary>
  /// Интерфейс фасада для DLP-инцидентов для работы с фильтрами.
  /// </summary>
  [ServiceContract]
  public interface IDlpIncidentsFilterTestFacade
  {
    /// <summary>
    /// Добавляет текстовый фильтр.
    /// </summary>
    /// <param name="fieldName">Название поля.</param>
    /// <param name="textFilterExpressionOperations">Тип фильтра.</param>
    /// <param name="filterValue">Значение фильтра.</param>
    [OperationContract]
    void AddTextFilter(string fieldName, TextFilterExpressionOperations textFilterExpressionOperations, string filterValue);

    /// <summary>
    /// Добавление фильтра интервала дат.
    /// </summary>
    /// <param name="fieldName">Имя поля к которому добавляется фильтр.</param>
    /// <param name="from">Начало интервала.</param>
    /// <param name="to">Окончание интервала.</param>
    [OperationContract]
    void AddDateTimeFilterByRange(string fieldName, DateTime from, DateTime to);

    /// <summary>
    /// Добавление фильтра с датой.
    /// </summary>
    /// <param name="fieldName">Имя поля к которому добавляется фильтр.</param>
    /// <param name="dateTimeFilterOperations">Тип фильтра.</param>
    /// <param name="value">Дата фильтра.</param>
    ///<remarks>
    /// Данный фильтр работает для поля даты точным совпадением,
    /// то есть надо отдавать строго известную дату, время которой НЕ равно 00:00:00 (миллисекунды не учитываются)
    ///</remarks>
    [OperationContract]
    void AddDateTimeFilter(string fieldName, DateTimeFilterOperations dateTimeFilterOperations, DateTime value);

    /// <summary>
    /// Добавление фильтра по статусу.
    /// </summary>
    /// <param name="filterValue">Тип фильтра.</param>
    [OperationContract]
    void AddStatusFilter(IncidentStatusFilterOperations filterValue);

    /// <summary>
    /// Добавление фильтра по действию.
    /// </summary>
    /// <param name="filterValue">Тип действия.</param>
    [OperationContract]
    void AddActionFilter(DlpIncidentAction filterValue);

    /// <summary>
    /// Применяет фильтр ко всем полям.
    /// </summary>
    [OperationContract]
    void ApplyFilter();

    /// <summary>
    /// Сбрасывает все фильтры.
    /// </summary>
    [OperationContract]
    void ClearAllFilters();
  }
}
