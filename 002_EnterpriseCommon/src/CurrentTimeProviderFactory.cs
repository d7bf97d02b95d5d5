namespace Enterprise.Common
{
    /// <summary>
    /// Gives the product's components the product's clock.
    /// </summary>
    public sealed class CurrentTimeProviderFactory : ICurrentTimeProviderFactory
    {
        public CurrentTimeProviderFactory(ICurrentTimeProvider currentTimeProvider)
        {
            Guard.CheckNotNull("currentTimeProvider", currentTimeProvider);
        }
    }
}
