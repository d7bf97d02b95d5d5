/*
 * Declares antispam configuration interfaces that other code names by type; most are empty, and
 * the list ones differ only in their base and that base's item type.
 */
using Enterprise.Configuration.Subsets;

namespace Configuration.SecurityForExchange.Antispam.Engine
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IAntispamDnsBlacklistSettings { }
	/// <summary>
	/// The email and IP lists all share IAntispamListItem, while the two big lists,
	/// IAntispamWhitelistSettings and IAntispamBlacklistSettings, each have an item type of their
	/// own.
	/// </summary>
	public interface IAntispamEmailBlacklistSettings : IEntityListSettings<IAntispamListItem> { }
	public interface IAntispamEmailWhitelistSettings : IEntityListSettings<IAntispamListItem> { }
	public interface IAntispamWhitelistSettings : IBigListSubset<IAntispamWhitelistItem> { }
	public interface IAntispamIpBlacklistSettings : IEntityListSettings<IAntispamListItem> { }
	public interface IAntispamIpWhitelistSettings : IEntityListSettings<IAntispamListItem> { }
	public interface IAntispamBlacklistSettings : IBigListSubset<IAntispamBlacklistItem> { }
	public interface IAntispamSpamUrlRealtimeBlocklistSettings { }
	public interface IAntiphishingSettings2 { }
	public interface IContentReputationSettings { }
	public interface IMoebiusSettings { }
}
