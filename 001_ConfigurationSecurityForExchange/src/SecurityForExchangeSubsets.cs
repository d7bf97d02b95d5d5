/*
 * Declares configuration subset interfaces with no members, except four product version subsets
 * that each declare a ProductVersion string with the same "0.0" default given through
 * DefaultPropertyValue.
 */
using Enterprise.Configuration;

namespace Configuration.SecurityForExchange
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IRenviliaDeploymentInformation { }
	public interface IProductVersionSubsetClustered
	{
		/// <summary>
		/// The other three version subsets repeat this "0.0" default, so a change here should be
		/// made to all four.
		/// </summary>
		[DefaultPropertyValue("0.0")]
		string ProductVersion { get; set; }
	}

	public interface IProductVersionSubsetGlobal
	{
		[DefaultPropertyValue("0.0")]
		string ProductVersion { get; set; }
	}

	public interface IProductVersionSubsetProfile
	{
		[DefaultPropertyValue("0.0")]
		string ProductVersion { get; set; }
	}

	public interface IProductVersionSubsetSecurityOfficers
	{
		[DefaultPropertyValue("0.0")]
		string ProductVersion { get; set; }
	}

	public interface IProductVersionSubsetLocal { }
	public interface IMessageHeadersWriteSettings { }
	public interface IRenviliaDebuggingSettings { }
}
