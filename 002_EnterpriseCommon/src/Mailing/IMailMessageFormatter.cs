/*
 * Contract that renders an email message object into one string.
 */
namespace Enterprise.Common.Mailing
{
    public interface IMailMessageFormatter
    {
        string Format(IEmailMessage message);
    }
}
