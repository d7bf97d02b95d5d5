/*
 * Tells whether antivirus statistics came from mailboxes or from transport.
 */
namespace BusinessRules.Antivirus
{
	public enum AntivirusStatisticsElementSource
	{
		Mailbox,
		Transport
	}
}
