/*
 * Provides the one public entry point for choosing a subset's storage factory. Resolve looks up
 * the subset description for a settings type, lets the derived class pick a factory, logs the
 * choice and returns it. Derived classes supply only TryInternalResolve. A false result becomes a
 * NotSupportedException naming the type.
 */
using System;

using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration.Resolvers
{
    public abstract class SubsetStorageFactoryResolverBase : ISubsetStorageFactoryResolver
    {
        private readonly IComponentLogger _logger;

        protected SubsetStorageFactoryResolverBase(ISubsetDescriptionProvider subsetDescriptionProvider, IComponentLogger logger)
        {
            _logger = logger;
            SubsetDescriptionProvider = subsetDescriptionProvider;
        }

        public ISubsetTypeUnawareStorageFactory Resolve(Type settingsType)
        {
            // Looked up through the provider's indexer before any derived rule runs.
            SubsetDescription subsetDescription = SubsetDescriptionProvider[settingsType];

            ISubsetTypeUnawareStorageFactory factory;
            if (!TryInternalResolve(subsetDescription, out factory))
            {
                throw new NotSupportedException(string.Format("Creation of properties storage for {0} type failed.", settingsType.FullName));
            }

            // Runs only after success. factory.GetType() needs derived classes to return a
            // non-null factory whenever they return true.
            _logger.WriteVerbose(string.Format("Factory {0} will be used to loading subset {1}.", factory.GetType().Name, settingsType.Name));

            return factory;
        }

        protected ISubsetDescriptionProvider SubsetDescriptionProvider
        {
            get;
        }

        /// <summary>
        /// Return true with a factory when the subset is handled, or false so Resolve throws.
        /// </summary>
        protected abstract bool TryInternalResolve(SubsetDescription subsetDescription, [NullIsOk] out ISubsetTypeUnawareStorageFactory factory);
    }
}
