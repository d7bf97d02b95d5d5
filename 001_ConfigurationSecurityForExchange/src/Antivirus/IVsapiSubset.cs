using Enterprise.Configuration.Validation;

namespace Configuration.SecurityForExchange.Antivirus
{
    /// <summary>
    /// Настройки клиента VSAPI на Exchange сервере.
    /// </summary>
    public interface IVsapiSubset
    {
        /// <summary>
        /// Флаг использования сканера VSAPI.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Флаг использования только объектов вложения при проверке в фоновом режиме.
        /// </summary>
        bool BackgroundScanningAttachmentMessagesOnly { get; set; }

        /// <summary>
        /// Количество потоков сканирования
        /// </summary>
        int ScanningThreads { get; set; }
    }
}
