using Enterprise.Common.LiteContainer;
using Enterprise.Common.Logging;

namespace Enterprise.Common.OutprocInfrastructure
{
    /// <summary>
    /// Makes the container of a service that runs in a process of its own.
    /// </summary>
    public interface IOutprocServiceLiteContainerFactory
    {
        ILiteContainer CreateContainer(IComponentLogger logger);
    }
}
