/*
 * Combines the string resource factory and the UI graphic resource factory into one aggregated
 * factory, with no added behavior.
 */
using Enterprise.Common.Localizing;
using StringResources;
using Ui.GraphicResources;

namespace Common.Localizing
{
    public sealed class RenviliaResourcesProviderFactory : ResourceProviderFactoryAggregator
    {
        public RenviliaResourcesProviderFactory()
            : base(new IResourceProviderFactory[] { new StringResourcesProviderFactory(), new UiGraphicResourcesProviderFactory() })
        {            
        }
    }
}
