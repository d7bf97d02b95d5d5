namespace Common.Emailing
{
	/// <summary>
	/// Notifications sender e-mail address provider interface.
	/// </summary>
	public interface INotificationsSenderAddressProvider
	{
		/// <summary>
		/// Address used as the sender of notification mails.
		/// </summary>
		string GetSenderAddress();
	}
}
