namespace Enterprise.Configuration.Subsets.Notifications
{
	/// <summary>
	/// Notification to addresses given in addition to the usual recipients; the addresses are separated as
	/// <c>EmailConstants.EmailSeparatorString</c> says.
	/// </summary>
	public interface IAdditionalEmailAddressesSettings
	{
		bool SendToAdditionalEmailAddresses { get; set; }

		string AdditionalEmailAddresses { get; set; }
	}
}
