namespace Configuration.SecurityForExchange.Antispam.Engine
{
	// Интерфейсы, которые называет каталог SubsetDescriptionProvider или используют его блоки
	// конфигурации. Члены объявляются, когда их использует код сборки.
	public interface IAntispamDnsBlacklistSettings { }
	public interface IAntispamEmailBlacklistSettings { }
	public interface IAntispamEmailWhitelistSettings { }
	public interface IAntispamWhitelistSettings { }
	public interface IAntispamIpBlacklistSettings { }
	public interface IAntispamIpWhitelistSettings { }
	public interface IAntispamBlacklistSettings { }
	public interface IAntispamSpamUrlRealtimeBlocklistSettings { }
	public interface IAntiphishingSettings2 { }
	public interface IContentReputationSettings { }
	public interface IMoebiusSettings { }
}
