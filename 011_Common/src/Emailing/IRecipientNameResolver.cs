namespace Common.Emailing
{
    /// <summary>
    /// Interface for recipient name resolving.
    /// </summary>
    public interface IRecipientNameResolver
    {
        /// <summary>
        /// Callers check first and resolve only the recipients that need it.
        /// </summary>
        bool IsRecipientResolvingRequired(string recipient);
        string ResolveRecipient(string recipient);
    }
}
