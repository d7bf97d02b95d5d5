namespace Enterprise.Common.Services
{
    /// <summary>
    /// The life of a remote service provider.
    /// </summary>
    public enum RemoteProviderEvent
    {
        Started,
        Stopped
    }
}
