namespace Configuration.SecurityForExchange.Statistics
{
	/// <summary>
	/// The length of a report's time frame.
	/// </summary>
	public enum ReportTimeFrameLength
	{
		Day,
		Week,
		Month
	}
}
