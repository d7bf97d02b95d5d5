namespace Enterprise.Common.Mailing
{
    /// <summary>
    /// The server's service that sends a test message to e-mail addresses.
    /// </summary>
    public interface IEmailAddressesTester
    {
        void TrySendTestEmail(string emailAddresses);
    }
}
