namespace Enterprise.Configuration
{
    /// <summary>
    ///   Provides typed loading for <see cref="IConfigurationLoader" />.
    /// </summary>
    public static class ConfigurationLoaderExtensions
    {
        public static TSubset Load<TSubset>(this IConfigurationLoader configurationLoader)
        {
            return (TSubset)configurationLoader.Load(typeof(TSubset));
        }
    }
}
