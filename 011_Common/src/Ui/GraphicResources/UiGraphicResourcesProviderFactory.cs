using System.Globalization;
using System.Resources;
using Enterprise.Common.Localizing;

namespace Ui.GraphicResources
{
    /// <summary>
    /// Makes providers of the UI's graphic resources (GraphicResources.resources) in a given culture.
    /// </summary>
    public sealed class UiGraphicResourcesProviderFactory : IResourceProviderFactory
    {
        public IResourceProvider CreateResourceProvider(CultureInfo culture)
        {
            return new ResourceProvider(new ResourceManager("Ui.GraphicResources.GraphicResources", typeof(UiGraphicResourcesProviderFactory).Assembly), culture);
        }
    }
}
