/*
 * Origin of an antivirus statistics element: mailbox (0) or transport (1).
 */
namespace Common.Statistics
{
    public enum AntivirusStatisticsElementSource
    {
        Mailbox,
        Transport
    }
}
