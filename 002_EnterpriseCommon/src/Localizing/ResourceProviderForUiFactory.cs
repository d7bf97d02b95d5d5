namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Gives the resource provider of the strings that the console shows.
    /// </summary>
    public static class ResourceProviderForUiFactory
    {
        private static IResourceProvider _resourceProvider = ResourceProvider.Default;

        public static IResourceProvider Create()
        {
            return _resourceProvider;
        }

        /// <summary>
        /// The product's resource provider, set up at its start, is given from then on.
        /// </summary>
        public static void SetResourceProvider(IResourceProvider resourceProvider)
        {
            _resourceProvider = resourceProvider;
        }
    }
}
