using Enterprise.Configuration;
using Enterprise.Configuration.Validation;

namespace Configuration.SecurityForExchange.Antispam.Engine
{
	/// <summary>
	/// Предоставляет основные свойства для элементов списка с DNS-привязкой.
	/// </summary>
	public interface IDnsListItem
	{
		/// <summary>
		/// Возвращает или устанавливает зону внутри DNS-списка адресов.
		/// </summary>
		[RegexValidator(Pattern = @"^(([a-zA-Z0-9]([a-zA-Z0-9\-]*[a-zA-Z0-9])?)(\.(?=[a-zA-Z0-9]))?)+$", MessageTemplateResourceId = "Antispam_NotAValidZone")]
		string Zone { get; set; }

		/// <summary>
		/// Возвращает или устанавливает вес, который будет добавлен к итоговому баллу сообщения в случае его нахождения в данном DNS-списке.
		/// </summary>
		[IntRangeValidator(LowerBound = 1, UpperBound = 100)]
		[DefaultPropertyValue(1)]
		int Weight { get; set; }
	}
}
