/*
 * Resolves storage for the local console with three trait checks and none of the shared global
 * rules, since it derives straight from the base resolver. Checks run in the order file,
 * user-specific file, registry, and the first match wins.
 */
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration.Resolvers
{
    public sealed class LocalConsoleSubsetStorageFactoryResolver : SubsetStorageFactoryResolverBase
    {
        private readonly IFileStorageFactory _fileStorageFactory;
        private readonly IFileStorageFactory _userSpecificFileStorage;
        private readonly IRegistryStorageFactory _registryStorageFactory;

        public LocalConsoleSubsetStorageFactoryResolver(ISubsetDescriptionProvider subsetDescriptionProvider,
            IComponentLogger logger,
            IFileStorageFactory fileStorageFactory,
            IFileStorageFactory userSpecificFileStorage,
            IRegistryStorageFactory registryStorageFactory)
            : base(subsetDescriptionProvider, logger)
        {
            _fileStorageFactory = fileStorageFactory;
            _userSpecificFileStorage = userSpecificFileStorage;
            _registryStorageFactory = registryStorageFactory;
        }

        protected override bool TryInternalResolve(SubsetDescription subsetDescription, [NullIsOk] out ISubsetTypeUnawareStorageFactory factory)
        {
            // The out parameter must be assigned on every path, so the false path hands back null.
            factory = null;

            if (subsetDescription.HasTrait<FileStoredSubsetTrait>())
            {
                factory = _fileStorageFactory;
                return true;

            }

            // Two IFileStorageFactory instances are injected. Swapping them in the constructor
            // would send per-user subsets to the shared file factory.
            if (subsetDescription.HasTrait<UserSpecificFileStoredSubsetTrait>())
            {
                factory = _userSpecificFileStorage;
                return true;

            }

            // Reached only when neither file trait is present, so a subset carrying a file trait
            // and RegistryStoredSubsetTrait goes to file storage.
            if (subsetDescription.HasTrait<RegistryStoredSubsetTrait>())
            {
                factory = _registryStorageFactory;
                return true;
            }

            // A false result makes the base Resolve throw NotSupportedException.
            return false;
        }
    }

}
