using System.Globalization;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Makes the resource provider of a culture.
    /// </summary>
    public interface IResourceProviderFactory
    {
        IResourceProvider CreateResourceProvider(CultureInfo culture);
    }
}
