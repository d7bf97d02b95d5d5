namespace Configuration.SecurityForExchange.ExchangeWebServices
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IExchangeWebServicesSubset { }
}
