/*
 * Sends a message that carries extra headers and returns no result.
 */
namespace Common.Emailing
{
    public interface IAsyncEmailSender
    {
        void AsyncSendEmail(IEmailMessageWithHeaders message);
    }
}
