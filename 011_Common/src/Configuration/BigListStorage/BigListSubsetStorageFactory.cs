using System;
using Common.ActiveDirectory;
using Common.ActiveDirectoryConfigurationStorage;
using Common.Configuration.SubsetsInformation;
using Common.Configuration.SubsetsInformation.Traits;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;
using Configuration.SecurityForExchange;

namespace Common.Configuration.BigListStorage
{
    /// <summary>
    /// Big list subset storage factory.
    /// </summary>
    public class BigListSubsetStorageFactory : IBigListSubsetStorageFactory
    {
        private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;
        private readonly ActiveDirectoryBigListSubsetStorageParameters _activeDirectoryBigListSubsetStorageParameters;
        private readonly IBigListStorageChooser _storageChooser;
        private readonly ISubsetStorageFactory _notCentralizedSubsetStorageFactory;
        private readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
        private readonly IActiveDirectorySubsetsCache _activeDirectorySubsetsCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="BigListSubsetStorageFactory"/> class.
        /// </summary>
        /// <param name="subsetDescriptionProvider">The subset description provider.</param>
        /// <param name="activeDirectoryBigListSubsetStorageParameters">The active directory big list subset storage parameters.</param>
        /// <param name="storageChooser">The storage chooser.</param>
        /// <param name="notCentralizedSubsetStorageFactory">The not centralized subset storage factory.</param>
        /// <param name="xmlSubsetSerializerProvider">The xml subset serializer provider.</param>
        /// <param name="activeDirectorySubsetsCache">The active directory subsets cache.</param>
        public BigListSubsetStorageFactory(ISubsetDescriptionProvider subsetDescriptionProvider, ActiveDirectoryBigListSubsetStorageParameters activeDirectoryBigListSubsetStorageParameters, IBigListStorageChooser storageChooser, ISubsetStorageFactory notCentralizedSubsetStorageFactory, IXmlSubsetSerializerProvider xmlSubsetSerializerProvider, IActiveDirectorySubsetsCache activeDirectorySubsetsCache)
        {
            _subsetDescriptionProvider = subsetDescriptionProvider;
            _activeDirectoryBigListSubsetStorageParameters = activeDirectoryBigListSubsetStorageParameters;
            _storageChooser = storageChooser;
            _notCentralizedSubsetStorageFactory = notCentralizedSubsetStorageFactory;
            _xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
            _activeDirectorySubsetsCache = activeDirectorySubsetsCache;
        }

        /// <summary>
        /// Creates the subset storage.
        /// </summary>
        /// <param name="settingsType">The type of the storage.</param>
        /// <returns></returns>
        public ISubsetStorage CreateSubsetStorage(Type settingsType)
        {
            // The item type comes from the IBigListSubset<> interface that settingsType
            // implements; it must be known before the closed storage type can be built.
            var itemType = GenericSubsetTypeHelper.GetGenericSubsetArgument(settingsType, typeof(IBigListSubset<>));
            // The storage type is closed over both the subset type and its item type, so Activator
            // below builds the matching generic instance at runtime.
            var subsetStorageType = typeof(ActiveDirectoryBigListSubsetStorage<,>).MakeGenericType(settingsType, itemType);
            // The chooser decides per subset type; the first delegate covers the storage that is
            // not centralized, the second builds directory storage for a given container path.
            return _storageChooser.ChooseStorageForBigListSubset(settingsType,
                () => _notCentralizedSubsetStorageFactory.CreateSubsetStorage(settingsType),
                containerPath => new ActiveDirectoryCachingSubsetStorage((IActiveDirectorySubsetStorage) Activator.CreateInstance(subsetStorageType,
                    _activeDirectoryBigListSubsetStorageParameters,
                    containerPath.Path,
                    settingsType, new ActiveDirectorySubsetModifier(_xmlSubsetSerializerProvider.CreateSubsetSerializer(itemType)),
                    _xmlSubsetSerializerProvider), _activeDirectorySubsetsCache));
        }

        /// <summary>
        /// Determines whether this instance can handle subset type.
        /// </summary>
        /// <param name="settingsType">The type of the storage.</param>
        /// <returns>
        /// 	<c>true</c> if this instance can handle subset type; otherwise, <c>false</c>.
        /// </returns>
        public bool CanHandleSubsetType(Type settingsType)
        {
            // Only subset types carrying BigListSubsetTrait are handled by this factory;
            // CreateSubsetStorage assumes this check passed.
            return _subsetDescriptionProvider.SubsetHasTrait<BigListSubsetTrait>(settingsType);
        }
    }
}
