namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.Services
{
    /// <summary>
    /// Тип ошибки.
    /// Целые числа используются для компактного хранения состояния.
    /// </summary>
    public enum ErrorTypeSeverity
    {
        /// <summary>
        /// Предупреждение.
        /// </summary>
        Warning = 0,
        /// <summary>
        /// Ошибка.
        /// Невозможна обработка некоторых файлов.
        /// </summary>
        Error = 1,
        /// <summary>
        /// Фатальная ошибка.
        /// (Служба), (модуль клиента) не доступен/не отвечает.
        /// </summary>
        FatalError = 2
    }
}
