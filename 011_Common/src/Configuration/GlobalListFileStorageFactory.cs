/*
 * Builds file-backed storage for global-list subsets. The settings type is resolved to an inner
 * subset type. A FileIdentifiableConfigurationStorage closed over that inner type is then created
 * by reflection, wrapping the storage that the injected factory makes for the inner type.
 */
using System;
using Configuration.SecurityForExchange.GlobalStorage;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;

namespace Common.Configuration {
    public sealed class GlobalListFileStorageFactory : IGlobalListFileStorageFactory{
        private readonly ISubsetStorageFactory _fileStorageFactory;
        private readonly ISubsetTypeManager _subsetTypeManager;
        private readonly string _hostName;

        public GlobalListFileStorageFactory(ISubsetStorageFactory fileStorageFactory, ISubsetTypeManager subsetTypeManager, string hostName) {
            _fileStorageFactory = fileStorageFactory;
            _subsetTypeManager = subsetTypeManager;
            _hostName = hostName;
        }

        public ISubsetStorage CreateSubsetStorage(Type settingsType) {
            var internalSubsetType = GenericSubsetTypeHelper.GetGenericSubsetArgument(settingsType, typeof(IGlobalListSubset<>));
            var internalFileConfigStorageType = typeof(FileIdentifiableConfigurationStorage<>).MakeGenericType(internalSubsetType);

            // Activator picks the constructor by the types of its arguments. This order (type
            // manager, outer settings type, inner storage, host name) must match the generic
            // storage's constructor, or creation throws at run time.
            return (ISubsetStorage) Activator.CreateInstance(internalFileConfigStorageType, _subsetTypeManager, settingsType, _fileStorageFactory.CreateSubsetStorage(internalSubsetType), _hostName);
        }

        public bool CanHandleSubsetType(Type settingsType) {
            return true;
        }
    }
}
