using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Joins the resources of several factories: a name is looked up in each factory's provider in
    /// the order the factories were given, and the first that holds it answers.
    /// </summary>
    public class ResourceProviderFactoryAggregator : IResourceProviderFactory
    {
        private readonly IResourceProviderFactory[] _resourceProviderFactories;

        public ResourceProviderFactoryAggregator(IResourceProviderFactory[] resourceProviderFactories)
        {
            _resourceProviderFactories = resourceProviderFactories;
        }

        public IResourceProvider CreateResourceProvider(CultureInfo culture)
        {
            return new AggregatedResourceProvider(_resourceProviderFactories.Select(factory => factory.CreateResourceProvider(culture)).ToArray());
        }

        private sealed class AggregatedResourceProvider : IResourceProvider
        {
            private readonly IResourceProvider[] _resourceProviders;

            public AggregatedResourceProvider(IResourceProvider[] resourceProviders)
            {
                _resourceProviders = resourceProviders;
            }

            /// <summary>
            /// Throws <see cref="KeyNotFoundException"/> for a name that no provider holds.
            /// </summary>
            public string GetString(string name)
            {
                foreach (var resourceProvider in _resourceProviders)
                {
                    try
                    {
                        return resourceProvider.GetString(name);
                    }
                    catch (KeyNotFoundException)
                    {
                    }
                }

                throw new KeyNotFoundException("No string resource is named " + name);
            }
        }
    }
}
