namespace Configuration.SecurityForExchange.Statistics
{
	/// <summary>
	/// How finely a report breaks down its statistics; its values are declared as the code names them.
	/// </summary>
	public enum ReportDetalization
	{
	}
}
