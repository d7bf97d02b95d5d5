using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Enterprise.Common.Helpers;
using Enterprise.Common.Logging;

namespace Enterprise.Common.LiteContainer
{
    /// <summary>
    /// Makes containers whose registrations an XML file beside the product's assembly may override: for a container
    /// named "Startup", the file "Startup.overrides.xml" with lines
    /// <c>&lt;override type="registered type" with="type made instead"/&gt;</c>, the types by their assembly-qualified
    /// names. Without the file the container is a plain one.
    /// </summary>
    public sealed class XmlOverridableLiteContainerFactory : ILiteContainerFactory
    {
        private const string OverridesFileSuffix = ".overrides.xml";

        private readonly IComponentLogger _logger;

        public XmlOverridableLiteContainerFactory(IComponentLogger logger)
        {
            Guard.CheckNotNull("logger", logger);
            _logger = logger;
        }

        public ILiteContainer CreateContainer(string containerName)
        {
            Guard.CheckNotNull("containerName", (object)containerName);
            var container = new LiteIocContainer(_logger);
            string overridesFile = Path.Combine(
                PathHelper.GetExecutingAssemblyDirectoryFullPath(), containerName + OverridesFileSuffix);
            if (!File.Exists(overridesFile))
            {
                return container;
            }

            return new XmlOverriddenLiteContainer(container, ReadOverrides(overridesFile), _logger);
        }

        /// <summary>
        /// The made type of each overridden type; a type that does not load, or a made type that is not of its
        /// overridden type, is refused.
        /// </summary>
        private static IDictionary<Type, Type> ReadOverrides(string overridesFile)
        {
            var overrides = new Dictionary<Type, Type>();
            foreach (XElement element in XDocument.Load(overridesFile).Root.Elements("override"))
            {
                Type overriddenType = LoadType(overridesFile, (string)element.Attribute("type"));
                Type madeType = LoadType(overridesFile, (string)element.Attribute("with"));
                if (!overriddenType.IsAssignableFrom(madeType))
                {
                    throw new InvalidOperationException(string.Format(
                        "{0}: {1} is not a {2}.", overridesFile, madeType, overriddenType));
                }

                overrides[overriddenType] = madeType;
            }

            return overrides;
        }

        private static Type LoadType(string overridesFile, string typeName)
        {
            Type type = typeName == null ? null : Type.GetType(typeName);
            if (type == null)
            {
                throw new InvalidOperationException(string.Format(
                    "{0}: the type '{1}' can not be loaded.", overridesFile, typeName));
            }

            return type;
        }
    }
}
