/*
 * Extends IEmailSender with an overload that accepts messages carrying extra headers.
 */
using Enterprise.Common.Mailing;

namespace Common.Emailing
{
    public interface IRenviliaEmailSender : IEmailSender
    {
        void SendEmail(IEmailMessageWithHeaders message);
    }
}
