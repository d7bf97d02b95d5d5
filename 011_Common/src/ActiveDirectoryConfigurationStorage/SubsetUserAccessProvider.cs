namespace Common.ActiveDirectoryConfigurationStorage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Principal;

    using Common.Configuration.SubsetsInformation.Traits;

    using Enterprise.Common;
    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.Logging;
    using Enterprise.Configuration.SubsetTraits;

    using global::Configuration.SecurityForExchange.Profiles;

    /// <summary>
    /// Provide UserAccesses for subsets for group of users (profiles or global) to set to them permissions.
    /// </summary>
    public sealed class SubsetUserAccessProvider
    {
        /// <summary>
        /// The profileRoleSidProviderFactory: is needed to obtain Sids of users, which operate in a name of the profile;
        /// </summary>
        private readonly IProfileRoleSidProviderFactory _profileRoleSidProviderFactory;

        private readonly IRoleSidProvider _globalRoleSidProvider;

        private readonly ISubsetRoleAccessProvider _subsetRoleAccessProvider;

        private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;

        public SubsetUserAccessProvider(
            IProfileRoleSidProviderFactory profileRoleSidProviderFactory,
            IRoleSidProvider globalRoleSidProvider,
            ISubsetRoleAccessProvider subsetRoleAccessProvider,
            ISubsetDescriptionProvider subsetDescriptionProvider)
        {
            _profileRoleSidProviderFactory = profileRoleSidProviderFactory;
            _globalRoleSidProvider = globalRoleSidProvider;
            _subsetRoleAccessProvider = subsetRoleAccessProvider;
            _subsetDescriptionProvider = subsetDescriptionProvider;
        }

        /// <summary>
        /// Returns combined user accesses for subset for profile and global users.
        /// </summary>
        public UserAccess[] GetGlobalSubsetPermissions(Type subsetType, IProfileRolesSettings[] profiles)
        {
            var subsetDescription = _subsetDescriptionProvider[subsetType];
            // Non-global subsets are rejected before any SID lookup is done.
            Guard.CheckTrue(
                subsetDescription.HasTrait<GlobalListSubsetTrait>() || subsetDescription.HasTrait<GlobalSubsetTrait>() || subsetDescription.HasTrait<IdentifiableSubsetTrait>(),
                string.Format("Subset {0} should be global", subsetType));

            var profileSubsetUserAccesses = new List<UserAccess>();
            // Entries from all profiles are appended without merging, so one SID may appear
            // several times. An empty profile array leaves only the global users' entries.
            foreach (var profile in profiles)
            {
                profileSubsetUserAccesses.AddRange(GetSubsetPermissionsForProfileUsers(profile, subsetType));
            }

            return ConcatWithGlobalUsersSubsetPermissions(subsetType, profileSubsetUserAccesses.ToArray());
        }

        /// <summary>
        /// Returns combined user accesses for subset for profile and for global users.
        /// </summary>
        public UserAccess[] GetProfileSubsetPermissions(Type subsetType, string profileName)
        {
            // Only profile-stored subsets are accepted here.
            CheckIsProfileSubsetGuard(subsetType);

            // This overload reads the profile settings by name when the SIDs are enumerated, not
            // when the provider is created.
            var profileUserAccesses = GetSubsetPermissionsForProfileUsers(profileName, subsetType);

            return ConcatWithGlobalUsersSubsetPermissions(subsetType, profileUserAccesses.ToArray());
        }

        /// <summary>
        /// Returns combined user accesses for subset for profile and for global users.
        /// </summary>
        /// <param name="subsetType">Subset type, which permissions should be set up</param>
        public UserAccess[] GetProfileSubsetPermissions(Type subsetType, IProfileRolesSettings profileSettings)
        {
            CheckIsProfileSubsetGuard(subsetType);

            var profileUserAccesses = GetSubsetPermissionsForProfileUsers(profileSettings, subsetType);

            return ConcatWithGlobalUsersSubsetPermissions(subsetType, profileUserAccesses.ToArray());
        }

        /// <summary>
        /// Returns user access for subset (and all the objects within) with a given type for users with global roles.
        /// </summary>
        /// <param name="subset">Subset type, which permissions should be set up</param>
        public UserAccess[] GetSubsetPermissionsForGlobalUsers(Type subset)
        {
            return GetSubsetPermissions(subset, _globalRoleSidProvider).ToArray();
        }

        private void CheckIsProfileSubsetGuard(Type subsetType)
        {
            var subsetDescription = _subsetDescriptionProvider[subsetType];
            Guard.CheckTrue(subsetDescription.HasTrait<ProfileStoredSubsetTrait>(), string.Format("Subset {0} should be profile stored", subsetType));
        }

        private UserAccess[] ConcatWithGlobalUsersSubsetPermissions(Type subsetType, UserAccess[] additionalUserAccesses)
        {
            // Global users come first, then the given entries. Duplicates are not removed here.
            return GetSubsetPermissionsForGlobalUsers(subsetType).Concat(additionalUserAccesses).ToArray();
        }

        /// <summary>
        /// Get user permission for subset (and all the objects within) with a given type.
        /// </summary>
        /// <param name="subset">Subset type, which permissions need to be set up.</param>
        /// <param name="profileSettings">Profile settings, which provide AV administrator role.</param>
        private UserAccess[] GetSubsetPermissionsForProfileUsers(IProfileRolesSettings profileSettings, Type subset)
        {
            var accesses = GetSubsetPermissions(subset, _profileRoleSidProviderFactory.Create(profileSettings));
            return accesses.ToArray();
        }

        /// <summary>
        /// Get user permission for subset (and all the objects within) with a given type.
        /// </summary>
        /// <param name="subset">Subset type, which permissions need to be set up.</param>
        private UserAccess[] GetSubsetPermissionsForProfileUsers(string profileName, Type subset)
        {
            var accesses = GetSubsetPermissions(subset, _profileRoleSidProviderFactory.Create(profileName));
            return accesses.ToArray();
        }

        /// <summary>
        /// Each role may map to zero or more SIDs. A role with no SID, such as a disabled profile
        /// role, adds no access entry at all.
        /// </summary>
        private IEnumerable<UserAccess> GetSubsetPermissions(Type subset, IRoleSidProvider roleSidProvider)
        {
            var rolesForSubset = _subsetRoleAccessProvider.GetAccessForSubset(subset);
            foreach (var roleAccess in rolesForSubset)
            {
                var sids = roleSidProvider.GetSidsForRole(roleAccess.Role);
                foreach (var sid in sids)
                {
                    yield return new UserAccess(sid, roleAccess.Access);
                }
            }
        }
    }
}
