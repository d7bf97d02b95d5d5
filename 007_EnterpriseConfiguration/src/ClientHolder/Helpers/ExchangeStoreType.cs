namespace Enterprise.Configuration.ClientHolder.Helpers
{
    /// <summary>
    ///   The kind of an Exchange store; its name starts the store's key in the registry.
    /// </summary>
    public enum ExchangeStoreType
    {
        Mailbox,
        Public
    }
}
