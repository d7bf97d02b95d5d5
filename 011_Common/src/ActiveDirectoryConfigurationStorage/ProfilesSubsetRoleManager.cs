/*
 * Rewrites access control on the AD objects that store configuration subsets, either under one
 * profile's container or under the global container. It searches the chosen container for objects
 * whose cn matches a known subset name and maps each found name back to its subset type. It then
 * gets that type's access list from SubsetUserAccessProvider and replaces the object's allowed
 * SIDs with it. Big list subsets also have every direct child object rewritten with the same list.
 * A container missing from AD is skipped without error.
 */
namespace Common.ActiveDirectoryConfigurationStorage {
    using System;
    using System.Linq;

    using Common.Configuration.SubsetsInformation;
    using Common.Configuration.SubsetsInformation.Traits;

    using Enterprise.Common;
    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Localizing;
    using Enterprise.Configuration.SubsetTraits;

    using global::Configuration.SecurityForExchange.Profiles;

    /// <summary>
    /// Sets permissions for profiles and global users for subsets stored in AD (currently, Security subsets) according
    /// to profile and global settings.
    /// </summary>
    public class ProfilesSubsetRoleManager 
    {

        private readonly IDirectoryEntryFactory _directoryEntryFactory;

        private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;

        private readonly ISubsetNameGetter _subsetNameGetter;

        private readonly IResourceProvider _resourceProvider;

        private readonly IActiveDirectoryPartitionResolver _activeDirectoryPartitionResolver;

        private readonly DirectoryEntryUserAccessSetter _directoryEntryUserAccessSetter;

        private readonly SubsetUserAccessProvider _subsetUserAccessProvider;

        private readonly IComponentLogger _logger;

        public ProfilesSubsetRoleManager(
            IDirectoryEntryFactory directoryEntryFactory,
            ISubsetDescriptionProvider subsetDescriptionProvider,
            ISubsetNameGetter subsetNameGetter, 
            IResourceProvider resourceProvider, 
            IActiveDirectoryPartitionResolver activeDirectoryPartitionResolver,
            DirectoryEntryUserAccessSetter directoryEntryUserAccessSetter,
            SubsetUserAccessProvider subsetUserAccessProvider,
            IComponentLogger logger)
        {
            _directoryEntryFactory = directoryEntryFactory;
            _subsetDescriptionProvider = subsetDescriptionProvider;
            _subsetNameGetter = subsetNameGetter;
            _resourceProvider = resourceProvider;
            _activeDirectoryPartitionResolver = activeDirectoryPartitionResolver;
            _directoryEntryUserAccessSetter = directoryEntryUserAccessSetter;
            _subsetUserAccessProvider = subsetUserAccessProvider;
            _logger = logger;
        }

        public void ModifyProfileSubsetsPermissions(IProfileRolesSettings profileSettings)
        {
            _logger.WriteInformation(nameof(ModifyProfileSubsetsPermissions));

            // Container names are ordered innermost first. This joins to
            // "CN=<profile>,CN=RENVILIAProfiles,..." under the root objects.
            ExecuteOnSettingsContainer(
                new[] { profileSettings.ProfileName, "RENVILIAProfiles" },
                subsetType => _subsetUserAccessProvider.GetProfileSubsetPermissions(subsetType, profileSettings));
        }

        public void ModifyGlobalSubsetsPermissions(IProfileRolesSettings[] profileList)
        {
            _logger.WriteInformation(nameof(ModifyGlobalSubsetsPermissions));

            // Global subsets sit directly under RENVILIAGlobal.
            ExecuteOnSettingsContainer(
                new[] { "RENVILIAGlobal" },
                subsetType => _subsetUserAccessProvider.GetGlobalSubsetPermissions(subsetType, profileList));
        }

        private void ExecuteOnSettingsContainer(string[] containerPath, Func<Type, UserAccess[]> getUserAccessForSubset)
        {
            // Each object is committed on its own, so an exception partway through leaves the
            // earlier objects already changed.
            foreach (var itemTuple in GetItems(containerPath))
            {
                var path = itemTuple.Item1;
                var typeName = itemTuple.Item2;

                _logger.WriteInformation("Setting access rights for subset " + typeName);
                // SingleOrDefault throws InvalidOperationException if two subset types share a
                // name. A name with no matching type gives null, and that object is skipped.
                var subsetType = _subsetDescriptionProvider.SubsetTypes().SingleOrDefault(type => _subsetNameGetter.GetSubsetName(type) == typeName);
                var subsetTypeValid = subsetType != null;

                if (subsetTypeValid)
                {
                    // The entry is disposed only after its own permissions, and those of its
                    // children, have been written.
                    using var directoryEntry = _directoryEntryFactory.CreateDirectoryEntry(path);
                    SetPermissions(subsetType, directoryEntry, getUserAccessForSubset(subsetType));
                }
            }
        }

        private Tuple<string, string>[] GetItems(string[] containerPath)
        {
            var searchRootPath = GetProfilePath(containerPath);

            // A profile that was never stored in AD has no container; returning no items turns the
            // caller into a no-op instead of a failed search.
            if (!_directoryEntryFactory.DoesDirectoryEntryExist(searchRootPath))
            {
                return new Tuple<string, string>[0];
            }

            // Builds an OR filter over all subset names. Example: names A and B give
            // "(|(&(cn=A))(&(cn=B)))".
            var filterString = "(|" + _subsetDescriptionProvider.SubsetTypes()
                                                           .Select(subsetType => _subsetNameGetter.GetSubsetName(subsetType))
                                                           .Aggregate(string.Empty, (currentQuery, subsetName) => currentQuery + "(&(cn=" + subsetName + "))") + ")";

            // distinguishedName becomes the LDAP path used to open the object, and name is what
            // gets matched against subset names. First throws if either attribute comes back
            // empty.
            var items =
                _directoryEntryFactory.FindByPath(
                    searchRootPath,
                    filterString,
                    new[] { "distinguishedName", "name" }).Items.Select(
                    item => new Tuple<string, string>(item["distinguishedName"].First().GetString().ToLdapPath(), item["name"].First().GetString())).ToArray();

            return items;
        }

        private string GetProfilePath(string[] containerPath)
        {
            // Each container name is escaped. Example: {"P1","RENVILIAProfiles"} gives
            // "CN=P1,CN=RENVILIAProfiles,CN=<root object>,CN=<root container>,<services partition>".
            return 
                (string.Join(",", containerPath.Select(container => "CN=" + container.EscapeLdapString())) + ",CN=" +
                _resourceProvider.GetString_Installer_RootActiveDirectoryObjectName() + ",CN=" +
                _resourceProvider.GetString_Installer_RootActiveDirectoryContainerName() + "," +
                _activeDirectoryPartitionResolver.ServicesPartition).ToLdapPath();
        }

        private void SetPermissions(Type subsetType, IDirectoryEntry subsetObject, UserAccess[] userAccessList)
        {
            SetPermissionsToObject(subsetObject, userAccessList);

            // Only the direct children from Children are visited. For other subsets, only the
            // subset object itself is changed.
            if (_subsetDescriptionProvider[subsetType].HasTrait<BigListSubsetTrait>())
            {
                var childrenDirectoryEntries = subsetObject.Children.Items;
                foreach (var childDirectoryEntry in childrenDirectoryEntries)
                {
                    SetPermissionsToObject(childDirectoryEntry, userAccessList);
                }
            }
        }

        private void SetPermissionsToObject(IDirectoryEntry subsetObject, UserAccess[] userAccessList)
        {
            // Every current allow SID is removed before the new list is set, so access dropped
            // from the settings is revoked rather than left behind.
            var identityReferences = subsetObject.GetAccessAllowSids();
            foreach (var identity in identityReferences)
            {
                subsetObject.RemoveAccess(identity);
            }

            _directoryEntryUserAccessSetter.SetDirectoryEntryPermissions(subsetObject, userAccessList);
            subsetObject.CommitChanges();
        }
    }
}
