using Enterprise.Common.Localizing;

namespace Common.Localizing
{
    /// <summary>
    /// Sets up the product's resource provider as the one that the code reaching its strings without a container
    /// (the console's converters, for example) uses.
    /// </summary>
    public sealed class ResourceProviderApplier
    {
        private readonly IResourceProvider _resourceProvider;

        public ResourceProviderApplier(IResourceProvider resourceProvider)
        {
            _resourceProvider = resourceProvider;
        }

        public void SetupResourceProvider()
        {
            ResourceProviderForUiFactory.SetResourceProvider(_resourceProvider);
        }
    }
}
