namespace Configuration.SecurityForExchange.Profiles
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IProfileCentralizationSubset { }
	public interface IProfileSettings { }
	public interface IProfilesListSubset { }
}
