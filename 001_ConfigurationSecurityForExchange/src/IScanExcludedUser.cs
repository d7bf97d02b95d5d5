namespace Configuration.SecurityForExchange
{
	/// <summary>
	/// A user excluded from scanning, named by an e-mail address or a display name.
	/// </summary>
	public interface IScanExcludedUser
	{
		string DisplayName { get; set; }

		string Email { get; set; }
	}
}
