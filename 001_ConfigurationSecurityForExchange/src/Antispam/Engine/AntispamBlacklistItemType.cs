namespace Configuration.SecurityForExchange.Antispam.Engine
{
	/// <summary>
	/// What an antispam blocklist item holds.
	/// </summary>
	public enum AntispamBlacklistItemType
	{
		Email,
		Address
	}
}
