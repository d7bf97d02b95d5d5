namespace Configuration.SecurityForExchange.Statistics
{
	/// <summary>
	/// The kind of a report; its values are declared as the code names them.
	/// </summary>
	public enum ReportType
	{
	}
}
