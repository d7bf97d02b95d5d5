namespace Configuration.SecurityForExchange.Antispam.Engine
{
	/// <summary>
	/// An item of the earlier antispam address lists: an e-mail address or an IP address.
	/// </summary>
	public interface IAntispamListItem
	{
		string Item { get; set; }
	}
}
