namespace Configuration.SecurityForExchange.ScanExcludedItem
{
	/// <summary>
	/// An item of a scan exclusion list after its directory groups are expanded to their members.
	/// </summary>
	public interface IExpandedScanExcludedItem
	{
	}
}
