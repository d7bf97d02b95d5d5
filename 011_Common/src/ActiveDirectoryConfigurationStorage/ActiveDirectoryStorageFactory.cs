namespace Common.ActiveDirectoryConfigurationStorage
{
    using System;

    using Common.Configuration.SubsetsInformation;

    using Enterprise.Configuration.Storage;


    /// <summary>
    /// Creates storages that access subsets stored in Active Directory.
    /// </summary>
    public sealed class ActiveDirectoryStorageFactory : ActiveDirectoryStorageFactoryBase, IActiveDirectoryStorageFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDirectoryStorageFactory"/> class.
        /// </summary>
        /// <param name="parameters">A parameters container with the component dependencies.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="parameters"/> is null.</exception>
 
        public ActiveDirectoryStorageFactory(ActiveDirectoryConfigurationStorageFactoryParameters parameters)
            : base(parameters)
        {
        }
       
        /// <summary>
        /// Only subset types described as clustered are served by this factory; lookup of an
        /// undescribed type depends on the provider's indexer.
        /// </summary>
        public override bool CanHandleSubsetType(Type settingsType)
        {
            return Parameters.SubsetDescriptionProvider[settingsType].IsClusteredSubset();
        }

        /// <summary>
        /// See <see cref="ActiveDirectoryStorageFactoryBase.CreateSubsetStorageCore"/> for details.
        /// </summary>
        protected override IActiveDirectorySubsetStorage CreateSubsetStorageCore(Type settingsType)
        {
            // Each call builds a new storage with a serializer created for this settings type.
            return new ActiveDirectoryConfigurationStorage(
                Parameters.CommonActiveDirectoryStorageParameters, CreateConfigurationStorageParameters(settingsType));
        }
    }
}
