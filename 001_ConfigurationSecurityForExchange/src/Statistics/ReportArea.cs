namespace Configuration.SecurityForExchange.Statistics
{
	/// <summary>
	/// The part of the product that a report covers; its values are declared as the code names them.
	/// </summary>
	public enum ReportArea
	{
	}
}
