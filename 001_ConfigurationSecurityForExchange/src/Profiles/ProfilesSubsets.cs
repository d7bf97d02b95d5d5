using System.Collections.Generic;

namespace Configuration.SecurityForExchange.Profiles
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IProfileCentralizationSubset
	{
		ProfileCentralizationEnvironment ProfileEnvironment { get; set; }
	}
	public interface IProfileSettings
	{
		string Name { get; set; }
		string DisplayName { get; set; }
		IList<string> Members { get; set; }
	}
	public interface IProfilesListSubset
	{
		IList<IProfileSettings> Profiles { get; set; }
	}
}
