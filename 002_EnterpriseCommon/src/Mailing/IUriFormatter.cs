namespace Enterprise.Common.Mailing
{
    /// <summary>
    /// Makes a URI of a formatted mail message, one that opens it in the default mail client.
    /// </summary>
    public interface IUriFormatter
    {
        string Format(string formattedMessage);
    }
}
