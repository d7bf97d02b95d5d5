/*
 * Factory that builds a new LiteIocContainer around the given logger on each call. Nothing is
 * cached between calls.
 */
using Enterprise.Common.Aspects.Attributes;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.Logging;

namespace Enterprise.Common.OutprocInfrastructure
{
    [ConstructorCalledOnlyOnceAspect]
    public class SimpleLiteContainerFactory : IOutprocServiceLiteContainerFactory
    {
        public ILiteContainer CreateContainer(IComponentLogger logger)
        {
            return new LiteIocContainer(logger);
        }
    }
}
