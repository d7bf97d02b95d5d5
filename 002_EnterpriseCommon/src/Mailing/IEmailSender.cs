namespace Enterprise.Common.Mailing
{
    /// <summary>
    /// Sends e-mail messages.
    /// </summary>
    public interface IEmailSender
    {
        void SendEmail(IEmailMessage message);
    }
}
