namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Gives the resource provider of the strings that the console shows.
    /// </summary>
    public static class ResourceProviderForUiFactory
    {
        public static IResourceProvider Create()
        {
            return ResourceProvider.Default;
        }
    }
}
