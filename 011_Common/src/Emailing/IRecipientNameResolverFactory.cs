namespace Common.Emailing
{
    /// <summary>
    /// Interface for recipient resolver service factory.
    /// </summary>
    public interface IRecipientNameResolverFactory
    {
        /// <summary>
        /// Each call gives a resolver instance.
        /// </summary>
        IRecipientNameResolver Create();
    }
}
