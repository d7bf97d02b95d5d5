using System.Globalization;
using System.Resources;
using Enterprise.Common.Localizing;

namespace StringResources
{
    /// <summary>
    /// Makes providers of the product's strings (EnterpriseResources.resx) in a given culture.
    /// </summary>
    public sealed class StringResourcesProviderFactory : IResourceProviderFactory
    {
        public IResourceProvider CreateResourceProvider(CultureInfo culture)
        {
            return new ResourceProvider(new ResourceManager("Enterprise.Common.Localizing.EnterpriseResources", typeof(ResourceProvider).Assembly), culture);
        }
    }
}
