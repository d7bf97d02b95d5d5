/*
 * Rewrites access control on the Active Directory containers that hold profile data. For one
 * profile, it makes sure the profile's container exists under the profiles container and then
 * replaces the container's allowed SIDs with the list from ContainerUserAccessProvider. For all
 * profiles together, it computes one combined list and applies it to both the profiles container
 * and the global container. Paths are built from installer resource strings and the services
 * partition, so every path depends on the resource provider and partition resolver.
 */
namespace Common.ActiveDirectoryConfigurationStorage {
    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Localizing;

    using global::Configuration.SecurityForExchange.Profiles;

    public class ProfilesContainerRoleManager
    {
        private readonly IDirectoryEntryFactory _directoryEntryFactory;

        private readonly IResourceProvider _resourceProvider;

        private readonly IActiveDirectoryPartitionResolver _activeDirectoryPartitionResolver;

        /// <summary>
        /// Writes a UserAccess list onto a directory entry. It is called only after the entry's
        /// existing allow entries have been removed.
        /// </summary>
        private readonly DirectoryEntryUserAccessSetter _directoryEntryUserAccessSetter;

        /// <summary>
        /// Computes which SIDs get which access, for a single profile container or for the global
        /// containers.
        /// </summary>
        private readonly ContainerUserAccessProvider _containerUserAccessProvider;

        private readonly IComponentLogger _logger;

        public ProfilesContainerRoleManager(
            IDirectoryEntryFactory directoryEntryFactory,
            IResourceProvider resourceProvider,
            IActiveDirectoryPartitionResolver activeDirectoryPartitionResolver,
            DirectoryEntryUserAccessSetter directoryEntryUserAccessSetter,
            ContainerUserAccessProvider containerUserAccessProvider,
            IComponentLogger logger)
        {
            _directoryEntryFactory = directoryEntryFactory;
            _resourceProvider = resourceProvider;
            _directoryEntryUserAccessSetter = directoryEntryUserAccessSetter;
            _containerUserAccessProvider = containerUserAccessProvider;
            _activeDirectoryPartitionResolver = activeDirectoryPartitionResolver;
            _logger = logger;
        }

        public void ModifyProfileContainerPermissions(IProfileRolesSettings profileSettings)
        {
            _logger.WriteInformation(nameof(ModifyProfileContainerPermissions));

            // Must run before ModifyContainerPermissions, which opens the container by its path
            // and expects it to exist already.
            CreateProfileContainerIfNotExists(profileSettings.ProfileName);

            ModifyContainerPermissions(
                GetProfileContainerLdapPath(profileSettings.ProfileName),
                _containerUserAccessProvider.GetProfileContainerPermissions(profileSettings));
        }

        public void ModifyGlobalContainerPermissions(IProfileRolesSettings[] profileList)
        {
            _logger.WriteInformation(nameof(ModifyGlobalContainerPermissions));

            var resultUserAccesses = _containerUserAccessProvider.GetGlobalContainerPermissions(profileList);
            // Both containers receive the same list, so after each call their access is identical.
            ModifyContainerPermissions(GetProfilesContainerLdapPath(), resultUserAccesses);
            ModifyContainerPermissions(GetGlobalContainerLdapPath(), resultUserAccesses);
        }

        /// <summary>
        /// Replaces access rather than merging it: every SID that currently has allow access is
        /// removed first, so a role dropped from the settings loses its access. Only then are the
        /// new entries set, and everything is committed in one CommitChanges.
        /// </summary>
        private void ModifyContainerPermissions(string containerPath, UserAccess[] userAccesses)
        {
            using IDirectoryEntry directoryEntry = _directoryEntryFactory.CreateDirectoryEntry(containerPath);
            var identityReferences = directoryEntry.GetAccessAllowSids();
            foreach (var accessAllowSid in identityReferences)
            {
                directoryEntry.RemoveAccess(accessAllowSid);
            }

            _directoryEntryUserAccessSetter.SetDirectoryEntryPermissions(directoryEntry, userAccesses);
            directoryEntry.CommitChanges();
        }

        private void CreateProfileContainerIfNotExists(string profileName) 
        {
            var profileContainerLdapPath = GetProfileContainerLdapPath(profileName);

            // An existing container is left untouched, so repeated calls create it only once.
            if (!_directoryEntryFactory.DoesDirectoryEntryExist(profileContainerLdapPath)) 
            {
                _logger.WriteInformation("Profile " + profileName + " does not exist in AD, will be created");
                using IDirectoryEntry profilesContainerEntry = _directoryEntryFactory.CreateDirectoryEntry(GetProfilesContainerPath().ToLdapPath());
                using IDirectoryEntry profileContainer = profilesContainerEntry.CreateContainer("CN=" + profileName);
                // The new child container is committed before its parent entry.
                profileContainer.CommitChanges();
                profilesContainerEntry.CommitChanges();
            }
        }

        private string GetProfileContainerLdapPath(string profileName)
        {
            // Example: profile "P1" gives "CN=P1,CN=RENVILIAProfiles,CN=<root object>,CN=<root
            // container>,<services partition>", turned into an LDAP path.
            return ("CN=" + profileName + "," + GetProfilesContainerPath()).ToLdapPath();
        }

        private string GetProfilesContainerPath()
        {
            // Chain from the inside out: RENVILIAProfiles, root object, root container, services
            // partition. ProfilesSubsetRoleManager.GetProfilePath builds the same chain.
            return $"CN=RENVILIAProfiles,CN=" +
                   $"{_resourceProvider.GetString_Installer_RootActiveDirectoryObjectName()}," +
                   $"CN={_resourceProvider.GetString_Installer_RootActiveDirectoryContainerName()}," +
                   $"{_activeDirectoryPartitionResolver.ServicesPartition}";
        }

        private string GetProfilesContainerLdapPath()
        {
            return GetProfilesContainerPath().ToLdapPath();
        }

        private string GetGlobalContainerLdapPath()
        {
            // Built by the shared helper from the same resource provider and partition resolver
            // that the profile paths use.
            return ActiveDirectoryConfigurationHelper.GetGlobalContainerLdapPath(
                _resourceProvider, 
                _activeDirectoryPartitionResolver);
        }
    }
}
