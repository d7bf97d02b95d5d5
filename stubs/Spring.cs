// Stands in for Spring.NET's core (Spring.Core: Spring.Context, Spring.Objects.Factory, Spring.Objects.Factory.Config
// and Spring.Core.IO), which no package served here provides. It declares only the members that the product's Spring
// helpers call; nothing here reads an XML context or makes objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Spring.Objects.Factory
{
    /// <summary>Gives the objects of a container by name.</summary>
    public interface IObjectFactory : IDisposable
    {
        object GetObject(string name);
    }

    /// <summary>A container that can list its objects.</summary>
    public interface IListableObjectFactory : IObjectFactory
    {
        /// <summary>The objects of the given type (or derived from it), by name.</summary>
        IDictionary GetObjectsOfType(Type type);
    }
}

namespace Spring.Objects.Factory.Config
{
    /// <summary>Sees each object of a container as it is made, before and after its initialization.</summary>
    public interface IObjectPostProcessor
    {
        object PostProcessBeforeInitialization(object instance, string name);

        object PostProcessAfterInitialization(object instance, string objectName);
    }
}

namespace Spring.Context
{
    using Spring.Objects.Factory;

    /// <summary>A container of a Spring application.</summary>
    public interface IApplicationContext : IListableObjectFactory
    {
    }
}

namespace Spring.Core.IO
{
    /// <summary>A resource named by a URI "protocol://name".</summary>
    public abstract class AbstractResource
    {
        private const string ProtocolSeparator = "://";

        protected AbstractResource(string resourceName)
        {
            if (resourceName == null)
            {
                throw new ArgumentNullException("resourceName");
            }
        }

        public abstract string Description { get; }

        public abstract Stream InputStream { get; }

        protected virtual bool SupportsRelativeResources
        {
            get { return false; }
        }

        /// <summary>The name after "protocol://"; a name without a protocol as it is.</summary>
        protected static string GetResourceNameWithoutProtocol(string resourceName)
        {
            int index = resourceName.IndexOf(ProtocolSeparator, StringComparison.Ordinal);
            return index < 0 ? resourceName : resourceName.Substring(index + ProtocolSeparator.Length);
        }
    }

    /// <summary>The resource types of the URI protocols.</summary>
    public static class ResourceHandlerRegistry
    {
        private static readonly Dictionary<string, Type> Handlers = new Dictionary<string, Type>();

        public static void RegisterResourceHandler(string protocolName, Type handlerType)
        {
            lock (Handlers)
            {
                Handlers[protocolName] = handlerType;
            }
        }
    }
}
