using Enterprise.Common;

namespace Configuration.SecurityForExchange.Updates
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IBasesDistributionSettings { }
	public interface IBasesDistributionSettingsGlobal { }
	public interface IBasesDistributionConnectionSettings { }
	public interface IBasesDistributionProxyAuthenticationLoginSubset { }

	/// <summary>
	/// Содержит пароль: хранится и собирается как конфиденциальные данные.
	/// </summary>
	[SensitiveInformation]
	public interface IBasesDistributionProxyAuthenticationPasswordSubset { }

	/// <summary>
	/// Содержит пароль: хранится и собирается как конфиденциальные данные.
	/// </summary>
	[SensitiveInformation]
	public interface IBasesDistributionProxyAuthenticationSettings { }

	public interface IBasesDistributionProxySettings { }
	public interface IAntivirusUpdaterTaskSubset2 { }
	public interface IAntispamUpdaterTaskSubset { }
	public interface IAntispamUpdateStatusSubset { }
	public interface IAntivirusUpdaterTransactionSubset { }
	public interface IAntispamUpdaterTransactionSubset { }
}
