using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// The product's string resources, read by a <see cref="ResourceManager"/> in the given culture, or else in
    /// the current UI culture.
    /// </summary>
    public sealed class ResourceProvider : IResourceProvider
    {
        /// <summary>
        /// The strings shipped with Enterprise.Common (EnterpriseResources.resx).
        /// </summary>
        public static readonly IResourceProvider Default = new ResourceProvider(
            new ResourceManager("Enterprise.Common.Localizing.EnterpriseResources", typeof(ResourceProvider).Assembly));

        private readonly ResourceManager _resourceManager;
        private readonly CultureInfo _culture;

        public ResourceProvider(ResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        public ResourceProvider(ResourceManager resourceManager, CultureInfo culture)
        {
            _resourceManager = resourceManager;
            _culture = culture;
        }

        /// <summary>
        /// Throws <see cref="KeyNotFoundException"/> for a name that the resources do not hold.
        /// </summary>
        public string GetString(string name)
        {
            return _resourceManager.GetString(name, _culture ?? CultureInfo.CurrentUICulture)
                .GetNotNull(() => new KeyNotFoundException("No string resource is named " + name));
        }
    }
}
