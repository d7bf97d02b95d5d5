/*
 * Wraps a storage factory for the two profile list subset types. For each type, it asks the
 * wrapped factory for the underlying storage and wraps that in a profile-aware storage, which also
 * receives the profiles role manager and logger. CanHandleSubsetType accepts exactly the two types
 * that CreateSubsetStorage accepts, and any other type is rejected with NotSupportedException.
 */
namespace Common.ActiveDirectoryConfigurationStorage {
    using System;

    using Enterprise.Common.Logging;
    using Enterprise.Configuration.Storage;

    using global::Configuration.SecurityForExchange.Profiles;

    /// <summary>
    /// Represents storage factory for profile list subset
    /// </summary>
    public class ProfileListSubsetStorageFactory : ISubsetStorageFactory, ISubsetTypeUnawareStorageFactory 
    {
        private readonly ISubsetStorageFactory _wrappedStorageFactory;

        private readonly IComponentLogger _logger;

        private readonly IProfilesRoleManager _profilesRoleManager;

        public ProfileListSubsetStorageFactory(ISubsetStorageFactory wrappedStorageFactory, IProfilesRoleManager profilesRoleManager, IComponentLogger logger)
        {
            _wrappedStorageFactory = wrappedStorageFactory;
            _logger = logger;
            _profilesRoleManager = profilesRoleManager;
        }

        public ISubsetStorage CreateSubsetStorage(Type settingsType) 
        {
            if (typeof(IProfilesRolesListSubset) == settingsType) 
            {
                // The wrapped factory must also implement ISubsetTypeUnawareStorageFactory; if it
                // does not, this cast throws InvalidCastException.
                return new ProfileRolesListSubsetStorage(((ISubsetTypeUnawareStorageFactory)_wrappedStorageFactory).CreateSubsetStorage(settingsType), _profilesRoleManager, _logger);
            }

            if (typeof(IProfilesListSubset) == settingsType)
            {
                return new ProfileListSubsetStorage(((ISubsetTypeUnawareStorageFactory)_wrappedStorageFactory).CreateSubsetStorage(settingsType), _profilesRoleManager, _logger);
            }

            throw new NotSupportedException($"{settingsType} is not supported");
        }

        public bool CanHandleSubsetType(Type settingsType)
        {
            return typeof(IProfilesRolesListSubset) == settingsType || typeof(IProfilesListSubset) == settingsType;
        }
    }
}
