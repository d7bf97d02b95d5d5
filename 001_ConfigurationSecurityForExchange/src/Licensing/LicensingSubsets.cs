using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Configuration.SecurityForExchange.Licensing
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface ILicensingStatusSubset
	{
		FunctionalityLevel FunctionalityLevel { get; set; }
	}
}
