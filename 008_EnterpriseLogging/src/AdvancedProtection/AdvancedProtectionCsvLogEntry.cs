/*
 * Defines one row of the CSV audit log. Each string property becomes a column through CsvColumn,
 * which gives it a caption and a SortOrder. The base class holds the event fields, and the sealed
 * subclass adds only the time column.
 */
using Enterprise.Logging.CsvFileLogger;

namespace Enterprise.Logging.AdvancedProtection
{
    public class AdvancedProtectionCsvLogEntryBase
    {
        [CsvColumn(SortOrder = 10, Caption = "Тип события")]
        public string EventType { get; set; }

        [CsvColumn(SortOrder = 20, Caption = "Результат события")]
        public string EventResult { get; set; }

        [CsvColumn(SortOrder = 30, Caption = "Идентификатор субъекта")]
        public string SubjectId { get; set; }

        [CsvColumn(SortOrder = 40, Caption = "Пользователь")]
        public string User { get; set; }

        [CsvColumn(SortOrder = 50, Caption = "Изменение настройки")]
        public string SettingChanged { get; set; }

        [CsvColumn(SortOrder = 55, Caption = "Дата выпуска баз")]
        public string BasesIssueDate { get; set; }

        [CsvColumn(SortOrder = 60, Caption = "Режим AV проверки")]
        public string AntivirusScanMode { get; set; }

        [CsvColumn(SortOrder = 70, Caption = "Настройки AV проверки")]
        public string AntivirusScanSettings { get; set; }

        [CsvColumn(SortOrder = 80, Caption = "Описание угрозы")]
        public string ThreatDescription { get; set; }

    }

    /// <summary>
    /// Its SortOrder of 0 sorts the time ahead of every base column, which use 10 to 80.
    /// BasesIssueDate uses 55 so that it sorts between SettingChanged (50) and AntivirusScanMode
    /// (60).
    /// </summary>
    public sealed class AdvancedProtectionCsvLogEntry : AdvancedProtectionCsvLogEntryBase
    {
        [CsvColumn(SortOrder = 0, Caption = "Время")]
        public string UtcTime { get; set; }
    }
}
