using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.LiteContainer;
using Enterprise.Logging;

namespace Common
{
    /// <summary>
    /// Implementation of LiteContainerFactory that creates strict containers with XML overrides.
    /// </summary>
    public sealed class StrictXmlOverridableLiteContainerFactory : ILiteContainerFactory
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private readonly IComponentLogger _logger;

        /// <summary>
        /// Initializes a new instance of the StrictXmlOverridableLiteContainerFactory class.
        /// </summary>
        /// <param name="logger">Logger to use.</param>
        public StrictXmlOverridableLiteContainerFactory(IComponentLogger logger)
        {
            // Null is rejected here. The logger is passed to every inner factory created later.
            Guard.CheckNotNull("logger", logger);
            _logger = logger;
        }

        /// <summary>
        /// Creates lite container and fills it with components.
        /// </summary>
        /// <param name="containerName">Container name.</param>
        /// <returns>Lite container.</returns>
        public ILiteContainer CreateContainer(string containerName)
        {
            // A new XML-overridable factory is made on each call. Its container is then wrapped in
            // a strict container, so XML overrides apply first and the strict rules sit on top.
            return new StrictLiteContainer(new XmlOverridableLiteContainerFactory(_logger).CreateContainer(containerName));
        }
    }
}
