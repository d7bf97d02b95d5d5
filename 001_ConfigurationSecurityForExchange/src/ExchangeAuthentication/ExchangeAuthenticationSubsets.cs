using Enterprise.Common;

namespace Configuration.SecurityForExchange.ExchangeAuthentication
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IExchangeAuthenticationLoginSubset
	{
		string Value { get; set; }
	}

	/// <summary>
	/// Содержит пароль: хранится и собирается как конфиденциальные данные.
	/// </summary>
	[SensitiveInformation]
	public interface IExchangeAuthenticationPasswordSubset
	{
		string Value { get; set; }
	}
}
