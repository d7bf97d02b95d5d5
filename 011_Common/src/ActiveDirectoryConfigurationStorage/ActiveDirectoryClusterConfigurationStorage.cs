/*
 * Keeps a configuration subset in Active Directory under a container whose sub-path is the server
 * identifier from ExchangeServerIdentityProvider. Permissions are handled by the injected
 * ISubsetPermissionsSetter, both for subset objects and for the container when it is created. The
 * base class calls this class's overrides for the path, the container and permissions.
 */
using Common.ActiveDirectory;
using Common.Configuration.BigListStorage;
using Common.Configuration.SubsetsInformation;
using Enterprise.Common.ActiveDirectory;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public sealed class ActiveDirectoryClusterConfigurationStorage : ActiveDirectoryConfigurationStorageBase
    {
        private readonly ISubsetPermissionsSetter _subsetPermissionsSetter;

        public ActiveDirectoryClusterConfigurationStorage(
            ISubsetPermissionsSetter subsetPermissionsSetter,
            CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters,
            ActiveDirectoryConfigurationStorageParameters activeDirectoryConfigurationStorageParameters)
            : base(commonActiveDirectoryStorageParameters, activeDirectoryConfigurationStorageParameters)
        {
            _subsetPermissionsSetter = subsetPermissionsSetter;
        }

        protected override void SetSubsetPermissions(IDirectoryEntry subsetObject)
        {
            _subsetPermissionsSetter.SetSubsetPermissions(SettingsType, subsetObject);
        }

        /// <summary>
        /// The single sub-path element is the server identifier, so servers with different
        /// identifiers resolve to different container paths.
        /// </summary>
        protected override string[] GetSubsetContainerSubPathElements()
        {
            return new[] {CommonActiveDirectoryStorageParameters.ExchangeServerIdentityProvider.ServerIdentifier};
        }

        /// <summary>
        /// The path is built from GetSubsetContainerSubPathElements, so the two always agree. The
        /// container string returned by the manager is discarded.
        /// </summary>
        protected override void EnsureSubsetContainerExists()
        {
            CommonActiveDirectoryStorageParameters.ActiveDirectorySubsetContainersManager.GetOrCreateSubsetContainer(
                SettingsType,
                CommonActiveDirectoryStorageParameters.WellKnownActiveDirectoryPathsProvider.GetSubsetContainerPath(GetSubsetContainerSubPathElements()),
                _subsetPermissionsSetter);
        }
    }
}
