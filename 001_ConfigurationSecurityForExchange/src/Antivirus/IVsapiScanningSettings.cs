using Enterprise.Configuration;
using Enterprise.Configuration.Validation;

namespace Configuration.SecurityForExchange.Antivirus
{
	/// <summary>
	/// Предоставляет основные свойства настроек проверки VSAPI.
	/// </summary>
	public interface IVsapiScanningSettings
	{
		/// <summary>
		/// Возвращает или задает флаг об использовании остановки фоновой проверки хранилищ и архива карантинных писем по расписанию.
		/// </summary>
		[DefaultPropertyValue(false)]
		bool EnableStopping { get; set; }

		/// <summary>
		/// Возвращает или задает интервал остановки фоновой проверки хранилищ и архива карантинных писем по расписанию.
		/// </summary>
		[DefaultPropertyValue(3)]
		[IntRangeValidator(LowerBound = 1, UpperBound = 48)]
		int StoppingInterval { get; set; }

		/// <summary>
		/// Возвращает или задает флаг использования клиента VSAPI.
		/// </summary>
		[DefaultPropertyValue(true)]
		bool Enabled { get; set; }

		/// <summary>
		/// Возвращает или задает флаг использования интерцептора клиента VSAPI.
		/// </summary>
		[DefaultPropertyValue(true)]
		bool IsVsapiInterceptorEnabled { get; set; }

		/// <summary>
		/// Возвращает или задает флаг использования только вложенных сообщений при проверке в фоновом режиме.
		/// </summary>
		[DefaultPropertyValue(false)]
		bool BackgroundScanningAttachmentMessagesOnly { get; set; }
	}
}
