namespace Common.ActiveDirectoryConfigurationStorage
{
    using System;

    using Enterprise.Configuration.Storage;

   
    /// <summary>
    /// Template for directory-backed factories: subclasses supply the raw storage, and this base
    /// always wraps it in the shared cache.
    /// </summary>
    public abstract class ActiveDirectoryStorageFactoryBase : ISubsetStorageFactory
    {
        /// <summary>
        /// Creates an instance of a class implementing <see cref="IActiveDirectorySubsetStorage"/>.
        /// </summary>
        /// <param name="settingsType">Type of settings.</param>
        /// <returns>An instance of a class implementing <see cref="IActiveDirectorySubsetStorage"/>.</returns>
        protected abstract IActiveDirectorySubsetStorage CreateSubsetStorageCore(Type settingsType);

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDirectoryStorageFactoryBase"/> class.
        /// </summary>
        /// <param name="parameters">A parameters container with the component dependencies.</param>
        protected ActiveDirectoryStorageFactoryBase(ActiveDirectoryConfigurationStorageFactoryParameters parameters)
        {
            Parameters = parameters;
        }

       
        public ISubsetStorage CreateSubsetStorage(Type settingsType)
        {
            // Every storage returned shares one cache from Parameters, so cached subsets are
            // visible across storages made by this factory.
            return new ActiveDirectoryCachingSubsetStorage(CreateSubsetStorageCore(settingsType), Parameters.ActiveDirectorySubsetsCache);
        }

        protected ActiveDirectoryConfigurationStorageFactoryParameters Parameters { get; private set; }

        protected ActiveDirectoryConfigurationStorageParameters CreateConfigurationStorageParameters(
            Type subsetInterfaceType)
        {   
            // The serializer is chosen per interface type, so each storage serializes only its own
            // subset type.
            return new ActiveDirectoryConfigurationStorageParameters(
                subsetInterfaceType, Parameters.XmlSubsetSerializerProvider.CreateSubsetSerializer(subsetInterfaceType));
        }

        /// <summary>
        /// See <see cref="ISubsetStorageFactory.CanHandleSubsetType"/> for details.
        /// </summary>
        public abstract bool CanHandleSubsetType(Type settingsType);
    }
}
