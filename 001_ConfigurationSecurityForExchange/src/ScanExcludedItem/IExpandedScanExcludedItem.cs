namespace Configuration.SecurityForExchange.ScanExcludedItem
{
	/// <summary>
	/// An item of a scan exclusion list after its directory groups are expanded to their members.
	/// </summary>
	public interface IExpandedScanExcludedItem
	{
		string Email { get; set; }

		string LegacyExchangeDn { get; set; }

		string DisplayName { get; set; }

		string MailboxFolderName { get; set; }
	}
}
