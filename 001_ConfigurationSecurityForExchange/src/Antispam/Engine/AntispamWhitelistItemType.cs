namespace Configuration.SecurityForExchange.Antispam.Engine
{
	/// <summary>
	/// What an antispam allow list item holds.
	/// </summary>
	public enum AntispamWhitelistItemType
	{
		EmailAddress,
		AntivirusInternalIp,
		AntivirusAdObject,
		AntivirusAdContainer
	}
}
