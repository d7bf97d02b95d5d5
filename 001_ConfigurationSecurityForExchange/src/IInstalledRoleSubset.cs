namespace Configuration.SecurityForExchange
{
	/// <summary>
	/// The Exchange roles installed on the server.
	/// </summary>
	public interface IInstalledRoleSubset
	{
		bool IsEdge { get; set; }

		bool IsHub { get; set; }

		bool IsMailbox { get; set; }
	}
}
